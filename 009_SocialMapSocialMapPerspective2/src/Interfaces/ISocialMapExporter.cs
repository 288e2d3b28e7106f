/*
 * Describes an exporter plugin: which case states it applies to, the perspective it works on, the
 * file extensions it offers and an untyped data slot.
 */
using System;
using System.Collections.Generic;
using CALDARIX.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Interfaces.Export;

namespace SocialMap.SocialMapPerspective2.Interfaces
{
    public interface ISocialMapExporter : IExportConnector, IPlugin, IDisposable
    {
        bool sm_useOnOpenCase { get; }
        bool sm_useOnClosedCase { get; }
        SM_SocialMapPerspective2 sm_socialmapMainPanel { get; set; }

        List<FileExtensionData> sm_extensions { get; }

        object sm_data { get; set; }
    }
}
