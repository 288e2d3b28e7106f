/*
 * Checks that logging in as the administrator at the XML station and running the start-up loads
 * fills the social map perspective's extension data from the connector's default data. Start
 * repeats the program's logon sequence and returns the loaded SM_Data. The single fact then reads
 * object drawing models, generations, object groups, relation types, trackbar and indicator
 * groups, property window groups and case roles from the perspective. It compares them with fixed
 * guids, counts and order. The constants are guids of records that these assertions look for.
 */
using System.Drawing;
using CALDARIX.Helpers;
using SocialMap.Connector.Xml;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.Core.Models;
using SocialMap.SocialMapPerspective2.Data;
using SocialMap.SocialMapPerspective2.Models;
using Xunit;

namespace SocialMap.Tests.Perspective
{
    public class LoadDefinitionsTests
    {
        /// <summary>
        /// Assert.Equal compares strings case-sensitively, so the upper-case guids only match if
        /// the loaded definitions carry them in upper case too.
        /// </summary>
        const string ADMIN = "b59f14f9-ced1-4a1c-95ad-f4a5649132b3";
        const string MOTHER = "deda166b-9e38-437b-8850-80dbe13c703f";
        const string FAMILY = "9fb2a1b7-5ba5-4851-98fb-dc2e52ba698b";
        const string PARENTS = "1c302126-bb47-4608-811d-b1462ce1a601";
        const string TRACKBARS = "a4b5c6d7-e8f9-4a01-b2c3-d4e5f6071829";
        const string CLOSENESS = "51FBCC6F-F7B3-4C6E-89E0-310ED46E4C0C";
        const string STRENGTH = "516F75B4-E9B6-46CF-8B4F-B5D8CACBE9BD";
        const string INDICATORS = "c6d7e8f9-0a1b-4c2d-8e3f-4a5b6c7d8e9f";
        const string PERSON = "5c6d7e8f-9a0b-4c1d-8e2f-3a4b5c6d7e8f";
        const string OWNER = "8C7D2D2A-EBF5-46C5-951D-3C65399D6B08";

        /// <summary>
        /// The administrator logs in at the XML station, then the start-up loads run with the
        /// connector's default data
        /// </summary>
        static SM_Data Start()
        {
            // as the program start: the language, the program's assembly with the connector
            Language.Instance(SM_Enviroment.getFolderLanguage(), SM_Enviroment.getLanguageString(), false);
            // Reading typeof(...).Assembly for the connector and the perspective ensures both
            // assemblies are loaded before SM_Login and sm_loadData run.
            Assert.NotNull(typeof(SM_XMLConnector).Assembly);
            Assert.NotNull(typeof(SM_SocialMapPerspectiveData).Assembly);
            ConnectionFileArgument station = new ConnectionFileArgument();
            station.serverType = "SM_XMLConnector";
            SM_LoginCheckViewModel login = new SM_LoginCheckViewModel();
            login.sm_station = station;
            login.sm_userName = "admin";
            login.sm_userPassword = "socialmap";
            // The login check takes the aspects that the login screen data of the same station
            // offers, so they are read before logging in.
            login.sm_aspects = SM_Data.sm_getLoginScreenData(station, null).sm_aspects;
            SM_LoginResultViewModel result;
            // With the right password SM_Login returns the session data, and sm_loadData then runs
            // the loads that fill the extension data read below.
            SM_Data data = SM_Data.SM_Login(login, out result);
            data.sm_loadData();
            return data;
        }

        [Fact]
        public void TheLoadsBuildThePerspectivesDefinitionsFromTheDefaultData()
        {
            SM_Data data = Start();

            // The perspective's data is stored under EXTENSION_GUID. The as-cast yields null if
            // something of another type is stored there, and the next assertion catches that.
            SM_SocialMapPerspectiveData perspective = data.sm_extensionData.sm_get(SM_SocialMapPerspectiveData.EXTENSION_GUID) as SM_SocialMapPerspectiveData;
            Assert.NotNull(perspective);
            // Assert.Same checks reference identity: the perspective's data must point back to the
            // very SM_Data instance the loads ran on.
            Assert.Same(data, perspective.sm_data);

            // object types with their image, the outline of their shape, generation and groups
            SM_ObjektDrawingModel mother = perspective.sm_getObjectDrawingData(MOTHER);
            Assert.Equal(SM_ElementTypes.objekt, mother.sm_elementType);
            Assert.True(mother.sm_containsDrawData);
            // Only one point of the shape's outline path, (38, 10), is checked, which is enough to
            // show the outline was loaded.
            Assert.Contains(new PointF(38, 10), mother.sm_pathData.Points);
            Assert.Equal(PARENTS, mother.sm_generationData.sm_guid);
            // ConvertAll maps each group to its guid, so the whole list is compared in order and
            // must hold exactly the one trackbar group.
            Assert.Equal(new[] { TRACKBARS }, mother.sm_trackDataGroupDefinition.ConvertAll(group => group.sm_guid).ToArray());
            Assert.Equal(new[] { INDICATORS }, mother.sm_indicatorGroupDefinitions.ConvertAll(group => group.sm_guid).ToArray());
            SM_ObjektDrawingModel family = perspective.sm_getObjectDrawingData(FAMILY);
            Assert.Equal(SM_ElementTypes.container, family.sm_elementType);
            Assert.Empty(family.sm_trackDataGroupDefinition);
            // Three generations are loaded, and PARENTS sits at index 1, so the list keeps the
            // order of the default data.
            Assert.Equal(3, perspective.sm_genogram.sm_generationData.Count);
            Assert.Equal(PARENTS, perspective.sm_genogram.sm_generationData[1].sm_guid);
            Assert.Equal(SM_ObjekteGroupDefinitionModel.SM_GroupTypes.IdenticalMultiples, perspective.sm_objectsGroupsData.sm_objektsGroupsDefinitions[0].sm_groupTypes);

            // relation types, the trackbars of lines and of the indicators
            Assert.Equal(14, perspective.sm_relationLineData.sm_relationTypeDefinitions.Count);
            // The default trackbars of a line are compared as an ordered array: CLOSENESS first,
            // then STRENGTH.
            Assert.Equal(new[] { CLOSENESS, STRENGTH }, perspective.sm_relationLineData.sm_defaultTrackDataDefinitions.ConvertAll(track => track.sm_guid).ToArray());
            Assert.Equal(100, perspective.sm_getTrackDataDefinition(CLOSENESS).sm_maximumValue);
            Assert.Equal(INDICATORS, perspective.sm_indicatorsData.sm_indicatorGroups[0].sm_guid);
            Assert.Single(perspective.sm_indicatorsData.sm_indicatorGroups[0].sm_indicators);

            // the property window of persons in the social map, in display order
            Assert.Equal(PERSON, perspective.sm_getPropertyWindowData("1f57cd62-630e-4748-8664-85503f18807b").sm_parentGroup.sm_guid);
            // sm_getProperties returns the property groups for objects in the SocialMapSmart
            // selection. Its first group's controls are checked at index 0 and 1, so their display
            // order is part of the test.
            SM_PropertyWindowGroupData persons = perspective.sm_getProperties(SM_ElementTypes.objekt, SM_PropertywindowDataSelector.SocialMapSmart)[0];
            Assert.Equal("2a155d76-87e5-44aa-b11d-85aa9c147b32", persons.sm_controlslist[0].sm_guid);
            Assert.Equal("1f57cd62-630e-4748-8664-85503f18807b", persons.sm_controlslist[1].sm_guid);

            // case roles with their rights, and the owner of every new case
            Assert.Contains(perspective.sm_caseData.sm_caseRoles.Find(role => role.sm_guid == OWNER).sm_rights, right => right.sm_guid == "EF33700B-02A6-402F-A2DE-486943D57571");
            // The first default case user is the administrator the session logged in as.
            Assert.Equal(ADMIN, perspective.sm_caseData.sm_defaultCaseUsers[0].sm_user.sm_guid);
        }
    }
}
