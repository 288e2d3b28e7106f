using System;
using System.Linq;
using CALDARIX;

using CALDARIX.Functions;
using System.Data;
using SocialMap.Core.Interfaces.Connector.XMLConnector.Interfaces;
using CALDARIX.Helpers;
using SocialMap.Core.Functions;
using SocialMap.Core.Data;

namespace SocialMap.Core.Interfaces.Connector.XMLConnector.Updates
{
    /// <summary>
    /// Holds a fixed old-to-new trackbar GUID table. sm_core is stored but not read here.
    /// </summary>
    class SM_Update2200 : IXMLFileUpdater 
    {
        /// <summary>
        /// Stays null until the sm_trackbarMappingChanges getter first runs. Keys are the old
        /// lowercase GUIDs, and values are the new uppercase GUIDs.
        /// </summary>
        System.Collections.Specialized.StringDictionary _trackbarMappingChanges;
        /// <summary>
        /// Public field that the sm_missedTrackbars getter fills on first read.
        /// </summary>
        public System.Collections.Specialized.StringCollection _missedTrackbars;
        private SM_Data _sm_core;

        /// <summary>
        /// Set at the start of sm_update and used only within that call.
        /// </summary>
        private DataSet _DataSet;

        /// <summary>
        /// Liste der geänderten Trackbar Guids
        /// </summary>
        public System.Collections.Specialized.StringDictionary sm_trackbarMappingChanges
        {
            // Filled only while the field is null. StringDictionary stores keys
            // case-insensitively, so a key lookup matches an old GUID in any case. ContainsValue,
            // by contrast, compares values exactly as stored.
            get
            {
                if (_trackbarMappingChanges == null)
                {
                    _trackbarMappingChanges = new System.Collections.Specialized.StringDictionary();

                    _trackbarMappingChanges.Add("caed2248-4e7c-45f0-abf3-bf9bdfa7b1d7", "51FBCC6F-F7B3-4C6E-89E0-310ED46E4C0C");
                    _trackbarMappingChanges.Add("3c911b58-a689-4bfb-a125-d6232e11e977", "516F75B4-E9B6-46CF-8B4F-B5D8CACBE9BD");
                    _trackbarMappingChanges.Add("ef9ddecb-88cf-4754-9f2f-fdc5ad30cc8e", "ACE76FE0-479E-43BE-AF81-B07441D95CBC");
                    _trackbarMappingChanges.Add("fcf0fb38-fce5-4f79-ac95-de66fef6bb6e", "0E18A61C-E63E-4A1C-8144-EF1272AD2F4A");
                    _trackbarMappingChanges.Add("550bb978-7eb9-4abb-bfc7-75587ef0d81d", "06A7E852-D828-4D9A-8073-88982614E85F");
                    _trackbarMappingChanges.Add("4a14705d-efec-46b2-8ebd-7203817b16b8", "B26E16EA-4B7C-46DD-BD92-DF5C5BA3044C");
                    _trackbarMappingChanges.Add("0881a3c4-e33f-4688-96d9-e835b8dd71ba", "FF7A6115-E51B-4955-A3EF-04956B116C97");
                    _trackbarMappingChanges.Add("a495ba2f-21d4-4a1f-9acf-0dbab61da0d2", "39330DDE-0196-4EDB-9270-EB2DCDE884FA");
                    _trackbarMappingChanges.Add("2d621a73-8afb-4181-a9d7-eb64de0c22c0", "F3DCAB29-AA35-4FA3-B5CD-DA5FDFAB06BC");
                    _trackbarMappingChanges.Add("ceadc721-3942-40b0-bb5f-4b059e17ea97", "E3265280-F867-4FD9-9EB7-50E8370739E8");
                    _trackbarMappingChanges.Add("b48fcd93-d3aa-4636-a11b-24d760f20072", "97EAABEF-E930-4E7A-B09D-8BB749EFCA46");
                    _trackbarMappingChanges.Add("af0cb938-5573-4e79-9d9b-8642ad69f3d3", "DCD0EE38-76CC-4FE7-A4FF-D5C9D089E3C4");
                    _trackbarMappingChanges.Add("16de9d6b-0fd8-4f4f-b22f-ee4a5aae88e8", "9207B61F-CBD6-46C6-A89D-BF3C656BF21B");
                    _trackbarMappingChanges.Add("99d7394b-3015-4b33-a610-e5081b634c52", "B4B2BE83-73C3-40D6-B077-43778DD2DAF9");
                    _trackbarMappingChanges.Add("2e38b32e-dc09-46f3-a22b-aac5f8b9fa1a", "4BCA695B-2992-4E22-877C-C50522813838");
                    _trackbarMappingChanges.Add("682362b3-69b2-40a5-98e3-04132773bec0", "F2821896-DAA5-464E-BDD0-F750C39B9B1E");
                    _trackbarMappingChanges.Add("802d0894-2c41-4a37-8eff-b5a145b33311", "B450289B-C87D-4F35-8C24-0A0AC9E30364");
                    _trackbarMappingChanges.Add("5ccc8a67-f82c-4a0c-80fc-5fda0846700e", "A668359C-4E97-4DD3-B829-6BB4F891688C");
                    _trackbarMappingChanges.Add("876bf3af-3b76-4915-a396-533984c32333", "91C41C53-094C-4CCC-BA47-D38E73656A1E");
                    _trackbarMappingChanges.Add("29e32320-c555-4ad3-aff7-354160cbfc12", "045622A1-C03D-4C4E-B70F-3DEFEB30FCB3");
                    _trackbarMappingChanges.Add("2e559ee3-541b-45bc-ac81-0c7a03ae1548", "31D8A77D-058F-4F53-9B2A-1D185ADE924F");
                    _trackbarMappingChanges.Add("0f820e4b-a39a-4296-bfd3-607d7e5f1d93", "EB34EA69-9726-49E3-A8D8-D9A98567905D");
                    _trackbarMappingChanges.Add("45dce1c6-a9c0-4585-bba9-a40af230f26e", "BBEB5F36-64CC-46DA-B5BC-BCDCF4FF740D");
                    _trackbarMappingChanges.Add("fb29af25-abe7-4487-b8e0-fedff35e665d", "5DED4FCE-360F-4FF0-A61F-E136C6B35C2E");
                    _trackbarMappingChanges.Add("49a513e8-1762-4e3e-a2de-7f5589f18cbb", "B37CF5C7-D4F4-4B1A-A63B-FC9AC37542A8");
                    _trackbarMappingChanges.Add("1a493799-88a3-488f-936b-1c66d9f57215", "D9BECBAA-B2C4-416D-A63A-F2BF1297405E");
                    _trackbarMappingChanges.Add("8265e049-9494-4e78-9348-bb3b0725d473", "47B97224-730B-46ED-BA0B-3857D32E0A78");
                    _trackbarMappingChanges.Add("c0bfd15f-70bd-40e2-9327-77d386e98102", "9DCAB52F-CD9F-48F9-893C-BF9D10A86D60");
                    _trackbarMappingChanges.Add("c2536ea7-2e50-4f44-88e7-dc056160a571", "EEF8C9C6-D3D3-448E-A76D-32C50610214D");
                    _trackbarMappingChanges.Add("9e9cd526-fd51-4177-a01d-e0451c307923", "093EAE38-59A7-4699-8F2E-E93036E3CF2B");
                    _trackbarMappingChanges.Add("cc133676-60c0-49f0-9817-9cffa30ed3d9", "0DAB10C2-3E98-4B6E-B3CD-884B9BDE9934");
                    _trackbarMappingChanges.Add("d52733e0-58b7-4e20-8d7f-c315c406c114", "44AF7511-2B59-448C-BE2F-A8AFA5E9ACFD");
                    _trackbarMappingChanges.Add("ce090f22-5b77-4fd3-9c4c-5932bed106d7", "D91C7C83-EA1B-42A6-948E-654CBFE45552");
                    _trackbarMappingChanges.Add("f8e9ad4c-fe86-4204-a876-4c2ab2af3fb5", "B79E6B4C-95C2-4BDE-841F-EE7102DD0197");
                    _trackbarMappingChanges.Add("04fb2618-7edb-4427-87e3-4cda82eb7daf", "974EEDE4-5BF4-4377-A7E0-4D1C59F30764");
                    _trackbarMappingChanges.Add("0608a092-85d4-47e6-b662-1293f03794a8", "BD1A8628-5A69-4A87-8E70-9EE2BC8C23BD");
                    _trackbarMappingChanges.Add("5c7f624c-b325-4d9e-a29d-2043ba0f4c70", "86305ED3-40C6-4B4C-89CB-D2C7FB51D84A");
                    _trackbarMappingChanges.Add("188fc054-6e75-4c4a-91d1-03030435de54", "1797183D-0142-4CF6-A18C-141EA9290011");
                    _trackbarMappingChanges.Add("04ef5fb9-f437-49e3-a52e-dfb348e9f524", "23936B17-E4CD-44EF-880F-CD68FD65F48C");
                    _trackbarMappingChanges.Add("ebde8356-5193-4a14-a8e2-bcafb1c226df", "548409C6-3251-4A38-8CC5-30BAF8154894");
                    _trackbarMappingChanges.Add("d96ebe1f-7a9b-40f3-9eb1-7ac204541e5c", "B468FAC9-4DA2-41C2-8726-C07B6FFD60E9");
                    _trackbarMappingChanges.Add("9e179362-e98b-4dd2-ae28-68bb9d736533", "6710DA6C-0313-47BD-B683-673056AFC233");
                    _trackbarMappingChanges.Add("a5f826f8-26cd-423f-9d2b-25077befd13b", "CBBA566C-8D61-4106-8777-48A8810EE527");
                    _trackbarMappingChanges.Add("fd074a19-a709-4f40-a47a-5315d3a94f28", "5C3A3041-5BB1-4797-B9B7-48286828911C");


                }


                return _trackbarMappingChanges;
            }
        }

        /// <summary>
        /// Liste der fehlenden Trackbars in der XML-Datei der Version 2.2.0.0
        /// </summary>
        public System.Collections.Specialized.StringCollection sm_missedTrackbars
        {
            // Filled with one GUID on first read. A value in this list is not reported as unknown
            // by the row loop.
            get
            {
                if (_missedTrackbars == null)
                {
                    _missedTrackbars = new System.Collections.Specialized.StringCollection();
                    _missedTrackbars.Add("f1903bfa-46d0-41ca-9960-f67858ec50f0");
                }
                return _missedTrackbars;
            }
        }

        public Version sm_version
        {
            get { return new Version(2, 2, 0, 0); }
        }

        public SM_Data sm_core
        {
            get
            {
                return _sm_core;
            }
            set
            {
                _sm_core = value;
            }


        }

        /// <summary>
        /// Only the two trackbar tables are touched; all other tables in daten are left as they
        /// are.
        /// </summary>
        public void sm_update(System.Data.DataSet daten)
        {
            DebugLogbook.write(LogbookActions.MethodStart);
            //Verarbeitung

           
            _DataSet = daten;
            _DataSet.BeginInit();

            // The Tables.Contains guards keep a missing table from reaching the update method.
            if (daten.Tables.Contains(SM_DataTables.trackbars_objectscase.ToString()))
            {
                sm_updateTableObjectsLinesTrackbars(daten.Tables[SM_DataTables.trackbars_objectscase.ToString()]);
                daten.Tables[SM_DataTables.trackbars_objectscase.ToString()].AcceptChanges();
            }
            if (daten.Tables.Contains(SM_DataTables.trackbars_linescase.ToString()))
            {
                sm_updateTableObjectsLinesTrackbars(daten.Tables[SM_DataTables.trackbars_linescase.ToString()]);
                daten.Tables[SM_DataTables.trackbars_linescase.ToString()].AcceptChanges();
            }

            _DataSet.AcceptChanges();

            DebugLogbook.write(LogbookActions.MethodEnd);
        }

        private void sm_updateTableObjectsLinesTrackbars(System.Data.DataTable dataTable)
        {
          

            // The row loop reads fk_trackbarmapping in every row, so this rename must happen
            // before the loop for tables that still carry the old name.
            if (dataTable.Columns.Contains("fk_trackbarproperties"))
            {
                dataTable.Columns["fk_trackbarproperties"].ColumnName = "fk_trackbarmapping";

            }


            string value;
            // Example: a row holding "caed2248-4e7c-45f0-abf3-bf9bdfa7b1d7" is not a stored value,
            // but it is a key, so the row is set to "51FBCC6F-F7B3-4C6E-89E0-310ED46E4C0C". On a
            // second run that uppercase value matches ContainsValue and is skipped.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                //nur in die Hintergrundtabelle „ts_trackbars“ werden Werte eingetragen 
                //(die Zuordnung des Trackbars aus der tbl_trackbarproperties  ist in der zugehörigen ID „fk_trackbarproperties“). 
                //Diese kann sich ändern, weswegen es immer einen Datencolumn „mappingID“ gibt, 
                //in dem die eindeutige ID des Trackbars gespeichert wird.
                value = dataTable.Rows[i]["fk_trackbarmapping"].ToString();

                // Null or empty references are left unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }

                // The match is exact against the uppercase targets, so a row that has already been
                // converted is not looked up as a key again.
                if (sm_trackbarMappingChanges.ContainsValue(value))
                {
                    continue;
                }

                // An unknown GUID is reported through a message box instead of being thrown. The
                // row keeps its value, and the loop continues with the next row.
                if (!sm_trackbarMappingChanges.ContainsKey(value) && !sm_missedTrackbars.Contains(value))
                {
                    SM_MessageBoxFunctions.showMessageBox(new NotImplementedException(string.Format(@"an non listed trackbar guid ""{0}""", value)));
                    continue;
                }

                // The indexer lookup is case-insensitive, like ContainsKey.
                dataTable.Rows[i]["fk_trackbarmapping"] = sm_trackbarMappingChanges[value];


            }
        }

       

        #region IDisposable Members
        public void Dispose()
        {
           

            // Clearing leaves the field non-null, so the getter will not refill it if the object
            // is used after Dispose. _missedTrackbars is not cleared.
            if (_trackbarMappingChanges != null)
            {
                _trackbarMappingChanges.Clear();
            }
            GC.SuppressFinalize(this);
        }

        ~SM_Update2200()
        {
            Dispose();
        }

        #endregion
        #region IPlugin Members


        /// <summary>
        /// Constant 2.0.0.1465, the same value SM_Update1300 returns.
        /// </summary>
        public Version minimumCoreVersion
        {
            get { return new Version(2, 0, 0, 1465); }
        }


        public string name
        {
            get { return "xml-connector-update-2.2.0.0"; }
        }

        #endregion
    }
}
