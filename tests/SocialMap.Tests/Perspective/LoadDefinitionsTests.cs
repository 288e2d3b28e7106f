using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CALDARIX.Helpers;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective
{
    public class LoadDefinitionsTests
    {
        const string USER = "b0000000-0000-0000-0000-000000000001";
        const string MOTHER = "deda166b-9e38-437b-8850-80dbe13c703f";
        const string FAMILY = "9fb2a1b7-5ba5-4851-98fb-dc2e52ba698b";

        static string Figure()
        {
            using (Bitmap bitmap = new Bitmap(8, 8))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.SetPixel(3, 3, Color.Black);
                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        static DataTable T(string name, string[] columns, params object[][] rows)
        {
            return StoreConnector.Table(name, columns, rows);
        }

        /// <summary>
        /// The start-up reads of the core (a user with a right, the socialmap versions) and of the
        /// perspective's loaders
        /// </summary>
        static StoreConnector Connector()
        {
            object none = DBNull.Value;
            return new StoreConnector(new Dictionary<SM_ReadCommands, DataTable>
            {
                { SM_ReadCommands.LoadUsers, T("users", new[] { "guid", "username", "vorname", "nachname", "disabled:Boolean" }, new object[] { USER, "mmuster", "Max", "Muster", false }) },
                { SM_ReadCommands.LoadRights, T("rights", new[] { "guid", "rightname" }, new object[] { "r1", "viewcase" }) },
                { SM_ReadCommands.LoadSocialMap, T("socialmap", new[] { "guid", "version", "date:DateTime", "dbversion" }, new object[] { "v1", "2.3.4.0", new DateTime(2012, 1, 1), SM_Data.SM_DBVersion.ToString() }) },
                { SM_ReadCommands.LoadCaseRoles, T("case_roles", new[] { "guid", "role_name", "displayorder:Int32" }, new object[] { "cr1", "owner", 1 }) },
                { SM_ReadCommands.LoadCaseRoleCreators, T("cases_base_roles_creators", new[] { "guid", "fk_caseroles", "fk_createablecaseroles" }, new object[] { "cc1", "cr1", "cr1" }) },
                { SM_ReadCommands.LoadCaseRolesRightsMapping, T("case_roles_rights_mapping", new[] { "guid", "fk_caseroles", "fk_rights" }, new object[] { "crm1", "cr1", "r1" }) },
                { SM_ReadCommands.LoadCaseUsersRolesDefault, T("cases_base_user_roles_default", new[] { "guid", "fk_caseroles", "fk_users", "is_removeable:Boolean" }, new object[] { "cd1", "cr1", USER, true }) },
                { SM_ReadCommands.LoadTrackBarColors, T("trackbar_colors", new[] { "groupkey", "start:Int32", "end:Int32", "color:Int32", "criticalstate:Int32", "sortorder:Int32" }, new object[] { "cg", 0, 100, Color.Red.ToArgb(), 0, 1 }) },
                { SM_ReadCommands.LoadTrackbars, T("trackbars", new[] { "guid", "name", "minval:Int32", "maxval:Int32", "defaultval:Int32", "methodbinding", "fk_trackbarcolor", "fk_relationtypes" }, new object[] { "tb1", "closeness", 0, 100, 50, "ChangeColor", "cg", none }) },
                { SM_ReadCommands.LoadTrackbarGroups, T("trackbar_groups", new[] { "guid", "groupname" }, new object[] { "tg1", "relation" }) },
                { SM_ReadCommands.LoadTrackbarsTrackbarGroupsMapping, T("trackbars_trackbargroups_mapping", new[] { "guid", "fk_trackbars", "fk_trackbargroups", "displayorder:Byte", "standard:Boolean" }, new object[] { "tm1", "tb1", "tg1", (byte)1, true }) },
                { SM_ReadCommands.LoadTrackbarGroupsElementsMapping, T("trackbargroups_elements_mapping", new[] { "guid", "fk_trackbargroups", "elementtyp", "fk_objects" }, new object[] { "te1", "tg1", "linie", none }, new object[] { "te2", "tg1", "objekt", MOTHER }) },
                { SM_ReadCommands.LoadIndicatorGroups, T("indicator_groups", new[] { "guid", "groupname" }, new object[] { "ig1", "risk" }) },
                { SM_ReadCommands.LoadIndicators, T("indicators", new[] { "guid", "indicatorname", "fk_propertywindow", "fk_trackbars" }, new object[] { "i1", "alcohol", "pw1", none }) },
                { SM_ReadCommands.LoadIndicatorGroupsElementsMapping, T("indicatorgroups_elements_mapping", new[] { "guid", "fk_indicatorgroups", "elementtyp", "fk_objects" }, new object[] { "ie1", "ig1", "objekt", none }) },
                { SM_ReadCommands.LoadIndicatorsIndicatorGroupsMapping, T("indicators_indicatorgroups_mapping", new[] { "guid", "fk_indicator", "fk_indicatorgroups", "displayorder:Byte" }, new object[] { "im1", "i1", "ig1", (byte)1 }) },
                { SM_ReadCommands.LoadShapes, T("shapes", new[] { "guid", "shapetype", "shapevalues" }, new object[] { "s1", "polygon", "(0,0);(6,0);(6,6)" }) },
                { SM_ReadCommands.LoadObjects, T("objects", new[] { "guid", "figure", "fk_shapes", "fk_generations", "gender", "role", "draworder:Int32", "creation_order_on_open:Int16" },
                    new object[] { MOTHER, Figure(), "s1", "g2", "w", "objekt", 1, (short)1 }, new object[] { FAMILY, Figure(), none, none, "", "container", 2, (short)0 }) },
                { SM_ReadCommands.LoadGenerations, T("generations", new[] { "guid", "generationname", "displayorder:Int32", "standard:Boolean" }, new object[] { "g2", "parents", 2, true }, new object[] { "g1", "grandparents", 1, false }) },
                { SM_ReadCommands.LoadObjectsGroups, T("objectsgroups", new[] { "guid", "groupname", "grouptype", "linecolor:Int32", "fillcolor:Int32" }, new object[] { "og1", "twins", "IdenticalMultiples", Color.Blue.ToArgb(), none }) },
                { SM_ReadCommands.LoadPropertyWindowGroups, T("property_window_groups", new[] { "guid", "elementtyp", "groupname", "groupdisplayorder:Int32", "headervisible:Boolean" }, new object[] { "pg1", "objekt", "personal", 1, true }) },
                { SM_ReadCommands.LoadPropertyWindow, T("property_window", new[] { "guid", "fk_propertywindowgroups", "elementproperty", "controltyp", "access:Byte", "socialmap:Boolean", "socialmap_anamnesis:Boolean", "socialmap_displayorder:Int32" },
                    new object[] { "pw1", "pg1", "alive", "checkbox", (byte)0, true, false, 1 }, new object[] { "pw2", "pg1", "notes", "", (byte)0, false, true, 2 }) },
                { SM_ReadCommands.LoadRelationTypes, T("relation_types", new[] { "guid", "relationname", "displayorder:Int16", "linecolor:Int32", "linethickness:Int32", "defaultsocialmaptype:Boolean", "defaultgenogramtype:Boolean", "visible:Boolean" },
                    new object[] { "rt2", "married", (short)2, Color.Black.ToArgb(), 2, false, true, true }, new object[] { "rt1", "contact", (short)1, Color.Green.ToArgb(), 3, true, false, true }) },
                { SM_ReadCommands.LoadHistoryPhases, T("historyphases", new[] { "guid", "phasename", "jobdirection:Int32" }, new object[] { "hp1", "open", 1 }) },
                { SM_ReadCommands.LoadUserDefinedDiseases, T("diseases", new[] { "guid", "name", "icd10" }, new object[] { "d1", "Influenza", "J11" }) },
            });
        }

        [Fact]
        public void TheLoadsBuildThePerspectivesDefinitions()
        {
            // the program's language, as the program start sets it up
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
            SM_Data data = new SM_Data();
            data.sm_connectorData.sm_loginConnector = Connector();
            data.sm_userData.SM_UserGuid = USER;
            // the plug-in loader finds the perspective's extension and loaders in the loaded assemblies
            Assert.NotNull(typeof(SM_SocialMapPerspectiveData).Assembly);

            data.sm_loadData();

            SM_SocialMapPerspectiveData perspective = data.sm_extensionData.sm_get(SM_SocialMapPerspectiveData.EXTENSION_GUID) as SM_SocialMapPerspectiveData;
            Assert.NotNull(perspective);
            Assert.Same(data, perspective.sm_data);

            // object types with their image, the outline of their shape, generation and groups
            SM_ObjektDrawingModel mother = perspective.sm_getObjectDrawingData(MOTHER);
            Assert.Equal(SM_ElementTypes.objekt, mother.sm_elementType);
            Assert.True(mother.sm_containsDrawData);
            Assert.Contains(new PointF(6, 6), mother.sm_pathData.Points);
            Assert.Equal("g2", mother.sm_generationData.sm_guid);
            Assert.Equal(new[] { "tg1" }, mother.sm_trackDataGroupDefinition.ConvertAll(group => group.sm_guid).ToArray());
            Assert.Equal(new[] { "ig1" }, mother.sm_indicatorGroupDefinitions.ConvertAll(group => group.sm_guid).ToArray());
            SM_ObjektDrawingModel family = perspective.sm_getObjectDrawingData(FAMILY);
            Assert.Equal(SM_ElementTypes.container, family.sm_elementType);
            Assert.Empty(family.sm_trackDataGroupDefinition);
            Assert.Equal(new[] { "g1", "g2" }, perspective.sm_genogram.sm_generationData.ConvertAll(generation => generation.sm_guid).ToArray());
            Assert.Equal(SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples, perspective.sm_objectsGroupsData.sm_objektsGroupsDefinitions[0].sm_groupTypes);

            // relation types in display order, the trackbars of lines and of the indicators
            Assert.Equal(new[] { "rt1", "rt2" }, perspective.sm_relationLineData.sm_relationTypeDefinitions.ConvertAll(type => type.sm_guid).ToArray());
            Assert.Equal(new[] { "tm1" }, perspective.sm_relationLineData.sm_defaultTrackDataDefinitions.ConvertAll(track => track.sm_guid).ToArray());
            Assert.Equal(100, perspective.sm_getTrackDataDefinition("tm1").sm_maximumValue);
            Assert.Equal(new[] { "im1" }, perspective.sm_indicatorsData.sm_indicatorGroups[0].sm_indicators.ConvertAll(indicator => indicator.sm_guid).ToArray());

            // the property window: the smart view and the anamnesis show different properties
            Assert.Equal("pg1", perspective.sm_getPropertyWindowData("pw2").sm_parentGroup.sm_guid);
            Assert.Equal(new[] { "pw1" }, perspective.sm_getProperties(SM_ElementTypes.objekt, SM_PropertywindowDataSelector.SocialMapSmart)[0].sm_controlslist.ConvertAll(model => model.sm_guid).ToArray());
            Assert.Equal(new[] { "pw2" }, perspective.sm_getProperties(SM_ElementTypes.objekt, SM_PropertywindowDataSelector.SocialMapAnamnesis)[0].sm_controlslist.ConvertAll(model => model.sm_guid).ToArray());
            Assert.True(perspective.SM_NeedAnamneseButton(SM_ElementTypes.objekt));
            Assert.False(perspective.SM_NeedAnamneseButton(SM_ElementTypes.container));

            // case roles with their rights, and the roles a user has in every new case
            Assert.Equal("r1", perspective.sm_caseData.sm_caseRoles[0].sm_rights[0].sm_guid);
            Assert.Equal(USER, perspective.sm_caseData.sm_defaultCaseUsers[0].sm_user.sm_guid);
        }
    }
}
