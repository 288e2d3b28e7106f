/*
 * Plugs the native "socialmap" format into the import pipeline. sm_isValidFile checks a file by
 * its extension and by the namespace of its first namespaced XML node, and sm_open hands the path
 * to the main panel's XML loader. The main panel is reached through a lookup chain from sm_window
 * to sm_perspective to sm_mainSocialMapPanel, and each step is re-resolved on every get. Export
 * settings are forwarded from that panel, with fixed defaults when it is unavailable. The host
 * must set sm_window for the chain to work, and must set sm_socialmapPerspective for
 * sm_perspectiveData to return anything.
 */
using System;
using System.IO;
using System.Xml;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Window;
using SocialMap.Core.Interfaces.Import;
using SocialMap.SocialMapPerspective2.Controls.Maincontrols;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Interfaces;

namespace SocialMap.SocialMapPerspective2.Helper
{
    public class SM_SocialMapDefaultOpener : ISocialMapImporter, IImportConnector, IPlugin, IxSocialMapPerspective, IxSocialMapPerspectiveData
    {
        #region variables

        private SM_SocialMapMainPanel _mainSocialMapPanel;
        private SM_SocialMapPerspective2 _sm_perspective;

        #endregion

        #region properties

        /// <summary>
        /// Like the other export flags below, this is false whenever no main panel can be resolved.
        /// </summary>
        public bool sm_showExportCheckboxInSaveWindow
        {
            get
            {
                return ((sm_mainSocialMapPanel != null) && sm_mainSocialMapPanel.sm_showExportCheckboxInSaveWindow);
            }
        }

        public bool sm_showWaterMarkOnExports
        {
            get
            {
                return ((sm_mainSocialMapPanel != null) && sm_mainSocialMapPanel.sm_showWaterMarkOnExports);
            }
        }

        public bool sm_showBorderOnExports
        {
            get
            {
                return ((sm_mainSocialMapPanel != null) && sm_mainSocialMapPanel.sm_showBorderOnExports);
            }
        }

        public bool sm_showUserNameOnExports
        {
            get
            {
                return ((sm_mainSocialMapPanel != null) && sm_mainSocialMapPanel.sm_showUserNameOnExports);
            }
        }

        public bool sm_showGenerationLinesOnExport {
            get
            {
                return ((sm_mainSocialMapPanel != null) && sm_mainSocialMapPanel.sm_showGenerationLinesOnExport);
            }
        }

        /// <summary>
        /// Falls back to 1.0 when no main panel is resolved.
        /// </summary>
        public float sm_tensionOnExport
        {
            get { return (sm_mainSocialMapPanel != null) ? sm_mainSocialMapPanel.sm_tensionOnExport : 1.0f; }
        }

        #endregion

        #region ISocialMapImporter

        public string sm_file { get; set; }

        /// <summary>
        /// A new array is created on each get, so a caller that changes it does not affect later
        /// calls.
        /// </summary>
        public string[] sm_extensions
        {
            get { return new string[] { "socialmap" }; }
        }

        public bool sm_isValidFile
        {
            get
            {
                // EndsWith is case-sensitive and requires no dot. For example, "case.socialmap"
                // and "mysocialmap" both pass, but "case.SOCIALMAP" does not.
                if (!String.IsNullOrEmpty(sm_file) && sm_file.EndsWith(sm_extensions[0]))
                {
                    try
                    {
                    FileInfo fInfo = new FileInfo(sm_file);
                    using (System.Xml.XmlTextReader xRead =  new XmlTextReader(fInfo.OpenRead()))
                    {
                        // With no resolver and DTDs ignored, external references in the file are
                        // not fetched during reading.
                        xRead.XmlResolver = null;
                        xRead.DtdProcessing = DtdProcessing.Ignore;
                        if (xRead != null)
                        {
                            bool notFinished = false;
                            // Reads node by node until the first node with a namespace URI. The
                            // loop then exits with the reader still on that node, and its
                            // namespace is tested below. If the file has no such node, Read
                            // returns false at the end, NamespaceURI is empty and the result is
                            // false.
                            while (!notFinished && xRead.Read())
                            {
                                if (xRead.NamespaceURI != string.Empty)
                                {
                                    notFinished = true;
                                }

                            }
                            // Only the XML Encryption or XML Schema namespace counts as a
                            // socialmap file. For example, a root element in the xmlenc namespace
                            // returns true.
                            if (xRead.NamespaceURI == @"http://www.w3.org/2001/04/xmlenc#" || xRead.NamespaceURI == @"http://www.w3.org/2001/XMLSchema")
                            {
                                return true;
                            }
                        }
                    }
                    }
                    catch (XmlException)
                    {
                        // Malformed XML, read failures and denied access all report the file as
                        // invalid instead of throwing.
                        return false;
                    }
                    catch (IOException)
                    {
                        return false;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        return false;
                    }
                }
                return false;
            }
        }

        public void sm_open()
        {
            // If no panel is resolved or the file is missing, opening does nothing and reports
            // nothing.
            if ((sm_mainSocialMapPanel != null) && File.Exists(sm_file))
            {
                sm_mainSocialMapPanel.sm_openCaseFromXML(sm_file);
            }
        }

        public void sm_close()
        {
        }
        #endregion

        #region IImportConnector

        public string sm_importerName
        {
            get { return @"SocialMap"; }
        }

        /// <summary>
        /// Re-reads the perspective's main control on each get. If the perspective is unavailable,
        /// the last cached panel is returned. A main control of another type overwrites the cache
        /// with null.
        /// </summary>
        public SM_SocialMapMainPanel sm_mainSocialMapPanel
        {
            get
            {
                if ((sm_perspective != null) && (sm_perspective.sm_mainControl != null))
                {
                    _mainSocialMapPanel = sm_perspective.sm_mainControl as SM_SocialMapMainPanel;
                }
                return _mainSocialMapPanel;
            }
        }

        public SM_SocialMapPerspective2 sm_perspective
        {
            get
            {
                if (sm_window != null)
                {
                    // Follows the same pattern: the window is asked on each get, and the cached
                    // perspective is returned unchanged only while sm_window is null.
                    _sm_perspective = sm_window.sm_getPerspective(typeof(SM_SocialMapPerspective2)) as SM_SocialMapPerspective2;
                }
                return _sm_perspective;
            }
        }

        public SM_Window sm_window { get; set; }

        #endregion

        #region IPlugin

        public Version minimumCoreVersion
        {
            get { return new Version(2, 3, 13, 2280); }
        }

        public string name
        {
            get { return "default_socialmap_importer"; }
        }

        #endregion

        #region IxSocialMapPerspective


        /// <summary>
        /// Set separately from sm_perspective, which is looked up through sm_window.
        /// sm_perspectiveData reads only this property.
        /// </summary>
        public SM_SocialMapPerspective2 sm_socialmapPerspective { get; set; }


        #endregion

        #region IxSocialMapPerspectiveData


        /// <summary>
        /// Returns null until sm_socialmapPerspective has been set.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (sm_socialmapPerspective != null)
                {
                    return sm_socialmapPerspective.sm_perspectiveData;
                }
                return null;
            }
        }

        #endregion

    }
}
