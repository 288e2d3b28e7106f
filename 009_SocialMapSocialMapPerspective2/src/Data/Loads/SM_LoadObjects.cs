/*
 * Reads the shape, object, generation and object-group tables from the data connector into the
 * shared DataSet, and on a full load turns them into models in the perspective data. sm_load first
 * reads all four tables and then, only when sm_fullLoading is set and sm_data is present, builds
 * the generations, then the object drawing data, then the group definitions. That order matters
 * because each object looks up its generation by guid in the list that sm_createGenerations has
 * just filled. The perspective data is fetched from sm_data's extension data under a fixed key and
 * cached on first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using CALDARIX.Functions;
using CALDARIX.Helpers;
using CALDARIX.Interfaces;
using SocialMap.Core.Controls.Drawing;
using SocialMap.Core.Data;
using SocialMap.Core.Functions;
using SocialMap.Core.Interfaces;
using SocialMap.Core.Interfaces.Connector;
using SocialMap.SocialMapPerspective2.Models;

namespace SocialMap.SocialMapPerspective2.Data.Loads
{
    /// <summary>
    /// load objects informations
    /// </summary>
    public class SM_LoadObjects : IProgramDataLoad, IPlugin, IDisposable, ICore
    {
        #region private
        /// <summary>
        /// Backing cache for sm_perspectiveData; nothing in this class ever resets it.
        /// </summary>
        private SM_SocialMapPerspectiveData _sm_perspectiveData;
        #endregion

        #region IProgramDataLoad Members

        /// <summary>
        /// Constant priority reported to the loader host; the property window loader in this folder
        /// reports 1120.
        /// </summary>
        public ushort sm_priotity
        {
            get
            {
                return 1100;
            }
        }
        public bool sm_isLoadable
        {
            get
            {
                return true;
            }
        }

        public Language sm_language
        {
            get
            {
                return Language.Instance();
            }
        }
        public DataSet sm_elementData
        {
            get;
            set;
        }
        public String sm_userGuid
        {
            get;
            set;
        }
        public String sm_aspectGuid
        {
            get;
            set;
        }
        public IDataConnector sm_connector
        {
            get;
            set;
        }

        public Boolean sm_fullLoading
        {
            get;
            set;
        }

        /// <summary>
        /// Looks the perspective data up lazily; if sm_data is null, the first access throws. If
        /// the stored entry is not an SM_SocialMapPerspectiveData, the as cast yields null and the
        /// lookup is repeated on the next access.
        /// </summary>
        public SM_SocialMapPerspectiveData sm_perspectiveData
        {
            get
            {
                if (_sm_perspectiveData == null)
                    _sm_perspectiveData = this.sm_data.sm_extensionData.sm_get("fcc9446a-112f-4685-8941-f721540008de") as SM_SocialMapPerspectiveData;
                return _sm_perspectiveData;
            }
        }

        public void sm_load()
        {
            // The language files are loaded before the null checks, so a full load gets them even
            // when no tables can be read.
            if (sm_fullLoading)
            {
                sm_language.sm_loadFile("SocialMap.Core.Controls.Maincontrols.SM_WorkArea.Genogram.lang.xml");
                sm_language.sm_loadFile("SocialMap.Core.Controls.Maincontrols.SM_ObjectExplorer.lang.xml");
                sm_language.sm_loadFile("SocialMap.Core.Controls.Maincontrols.SM_Objects.Groups.lang.xml");
            }

            // Both early returns leave sm_isLoaded false.
            if (this.sm_elementData == null)
                return;

            if (this.sm_connector == null)
                return;

            // Each result is stored under its SM_DataTables name; of the four reads, only the
            // objects read is filtered, by sm_aspectGuid.
            DataTableFunctions.addDataTable(sm_elementData,
                sm_connector.sm_read(SM_ReadCommands.LoadShapes, null),
                SM_DataTables.shapes.ToString());
            DataTableFunctions.addDataTable(sm_elementData,
                sm_connector.sm_read(SM_ReadCommands.LoadObjects, sm_aspectGuid),
                SM_DataTables.objects.ToString());
            DataTableFunctions.addDataTable(sm_elementData,
                sm_connector.sm_read(SM_ReadCommands.LoadGenerations, null),
                SM_DataTables.generations.ToString());
            DataTableFunctions.addDataTable(sm_elementData,
                sm_connector.sm_read(SM_ReadCommands.LoadObjectsGroups, null),
                SM_DataTables.objectsgroups.ToString());

            // The generations must exist before sm_createImagesB runs, because that method matches
            // fk_generations against sm_generationData.
            if (sm_fullLoading && sm_data != null)
            {
                this.sm_createGenerations();
                this.sm_createImagesB();
                this.sm_createObjekteGroupDefinitions();
            }
            this.sm_isLoaded = true;
        }


        /// <summary>
        /// Builds one drawing model per object row. If the row has a figure, the outline comes from
        /// the linked shape when that shape yields points; otherwise it is traced from the image
        /// bounds.
        /// </summary>
        void sm_createImagesB()
        {
            SM_ObjektDrawingModel sm_objectDrawingData;
            GraphicsPath graphicsPath = null;
            // Caches parsed shapes by shape guid as a (type, points) pair, so a shape used by
            // several objects is parsed once per call.
            Dictionary<string, KeyValuePair<string, Point[]>> dic =
                new Dictionary<string, KeyValuePair<string, Point[]>>();
            foreach (DataRow objectsRow in sm_elementData.Tables[SM_DataTables.objects.ToString()].Rows)
            {
                // A failure in one row is logged and skips only that row; its model is never added
                // because the Add call comes last. The message box appears only when logging is
                // on.
                try
                {
                    sm_objectDrawingData = new SM_ObjektDrawingModel();
                    sm_objectDrawingData.sm_perspectiveData = this.sm_perspectiveData;
                    sm_objectDrawingData.sm_loadData(objectsRow);

                    // Stays true until a shape path with points is built; while true, the
                    // image-bounds fallback runs.
                    bool taste = true;
                    // Rows without a figure get no image, path or pen, but their model is still
                    // added to the list.
                    if (!objectsRow.IsNull("figure"))
                    {
                        sm_objectDrawingData.sm_image = GraphicFunctions.convertBase64StringToImage(objectsRow["figure"].ToString());
                        if (!objectsRow.IsNull("fk_shapes"))
                        {
                            // Rows.Find needs a primary key on the shapes table and returns null
                            // when no row matches, in which case the image fallback is used.
                            DataRow row =
                                sm_elementData.Tables[SM_DataTables.shapes.ToString()].Rows.Find(
                                    objectsRow["fk_shapes"].ToString());
                            if (row != null)
                            {
                                string type;
                                Point[] points;
                                if (!dic.ContainsKey(row["guid"].ToString()))
                                {
                                    type = row["shapetype"].ToString().Trim().ToLower();
                                    points = SM_Functions.convertStringToPoints(row["shapevalues"].ToString());
                                    // An empty point set is logged and not cached, so the next
                                    // object that uses this shape parses and logs it again.
                                    if (points.Length == 0)
                                    {
                                        DebugLogbook.write(new Exception("there no points for painting, values=" + row["shapevalues"] +
                                                                         ", type=" + type + ", shapesguid=" + row["guid"] +
                                                                         ")"));
                                    }
                                    else
                                        dic.Add(row["guid"].ToString(), new KeyValuePair<string, Point[]>(type, points));
                                }
                                else
                                {
                                    type = dic[row["guid"].ToString()].Key;
                                    points = dic[row["guid"].ToString()].Value;
                                }
                                // After Trim and ToLower, " Polygon " becomes "polygon". "polygon"
                                // and "lines" both go through sm_addPolygon, "line" through
                                // sm_addLine and "circle" through sm_addCircle. Any other type
                                // leaves the path empty, which falls back to the image bounds.
                                graphicsPath = new GraphicsPath(SM_Variablen.DEFAULT_GRAPHICSPATH_FILLMODE);
                                if (type == "polygon")
                                    SM_Draw.sm_addPolygon(
                                        graphicsPath, points);
                                else if (type == "line")
                                    SM_Draw.sm_addLine(
                                        graphicsPath, points);
                                else if (type == "lines")
                                    SM_Draw.sm_addPolygon(
                                        graphicsPath, points);
                                else if (type == "circle")
                                    SM_Draw.sm_addCircle(
                                        graphicsPath, points);
                                // Only a path that actually has points replaces the image outline.
                                if (graphicsPath.PointCount > 0)
                                {
                                    sm_objectDrawingData.sm_pathData = graphicsPath.PathData;
                                    taste = false;
                                }
                            }
                        }
                        if (taste)
                        {
                            // Traces the outline from a bitmap of the figure; a null result leaves
                            // sm_pathData unset.
                            graphicsPath = GraphicFunctions.getImageBounds(
                                new Bitmap(sm_objectDrawingData.sm_image),
                                Color.Empty, 10);
                            if (graphicsPath != null)
                                sm_objectDrawingData.sm_pathData = graphicsPath.PathData;
                        }
                        // The black pen is set for every row that has a figure, whichever outline
                        // was chosen.
                        sm_objectDrawingData.sm_pen = Pens.Black;
                    }

                    // List.Find returns null when no generation guid matches, so sm_generationData
                    // may stay null.
                    if (!objectsRow.IsNull("fk_generations"))
                        sm_objectDrawingData.sm_generationData = sm_perspectiveData.sm_genogram.sm_generationData.Find(
                            match => match.sm_guid == objectsRow["fk_generations"].ToString());

                    // The path is disposed only after its PathData has been assigned to the model.
                    sm_perspectiveData.sm_objektDrawingDatas.Add(sm_objectDrawingData);
                    if (graphicsPath != null)
                        graphicsPath.Dispose();
                }
                catch (Exception ex)
                {
                    DebugLogbook.write(ex);
                    if (DebugLogbook.useLog)
                        SM_MessageBoxFunctions.showMessageBox(ex);
                }
            }
        }

        /// <summary>
        /// Adds one group definition per objectsgroups row; rows whose sm_loadData returns false
        /// are skipped.
        /// </summary>
        void sm_createObjekteGroupDefinitions()
        {
            SM_ObjekteGroupDefinitionModel sm_objectgroupdefinitionmodels;
            for (var i = 0; i < sm_elementData.Tables[SM_DataTables.objectsgroups.ToString()].Rows.Count; i++)
            {
                sm_objectgroupdefinitionmodels = new SM_ObjekteGroupDefinitionModel();
                if (!sm_objectgroupdefinitionmodels.sm_loadData(sm_elementData.Tables[SM_DataTables.objectsgroups.ToString()].Rows[i]))
                    continue;
                this.sm_perspectiveData.sm_objectsGroupsData.sm_objektsGroupsDefinitions.Add(
                    sm_objectgroupdefinitionmodels);
            }
            sm_objectgroupdefinitionmodels = null;
        }

        /// <summary>
        /// Loads every generations row, then sorts the list ascending by sm_order. List.Sort is not
        /// stable, so generations with equal order values may end up in any relative order.
        /// </summary>
        void sm_createGenerations()
        {
            SM_GenerationModel sm_generationModels;
            for (int i = 0; i < sm_elementData.Tables[SM_DataTables.generations.ToString()].Rows.Count; i++)
            {
                sm_generationModels = new SM_GenerationModel(sm_language);
                sm_generationModels.sm_loadData(sm_elementData.Tables[SM_DataTables.generations.ToString()].Rows[i]);
                this.sm_perspectiveData.sm_genogram.sm_generationData.Add(sm_generationModels);
            }
            this.sm_perspectiveData.sm_genogram.sm_generationData.Sort((x, y) => x.sm_order.CompareTo(y.sm_order));
        }

        public string sm_translationKey
        {
            get
            {
                return "objects";
            }
        }
        /// <summary>
        /// Set only at the end of a successful sm_load; it is never reset.
        /// </summary>
        public bool sm_isLoaded
        {
            get;
            private set;
        }

        public Version minimumCoreVersion
        {
            get
            {
                // Minimum core version this plugin declares.
                return new Version(2, 3, 4, 2100);
            }
        }

        public String name
        {
            get
            {
                return "objectinitializer";
            }
        }

        public SM_Data sm_data
        {
            get;
            set;
        }
        #region IDisposable Members
        /// <summary>
        /// Only suppresses finalization; no resources or references are released here.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion

        /// <summary>
        /// The finalizer only runs when Dispose was not called, and it just calls Dispose.
        /// </summary>
        ~SM_LoadObjects()
        {
            Dispose();
        }

        public override string ToString()
        {
            return name;
        }
    }
}
