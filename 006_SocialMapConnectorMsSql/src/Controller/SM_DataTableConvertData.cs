/*
 * Collects the pieces of one SQL call: a command text, optional log text and a list of
 * SqlParameter objects keyed by name. The string properties never return null, because each getter
 * replaces null with an empty string and stores it. The parameter list is likewise created on
 * first access. The add methods keep the first parameter stored for a name and ignore later ones,
 * so names stay unique within the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace SocialMap.Connector.MsSql.Controller
{
    /// <summary>
    /// Because this is a struct, copies taken after the list exists share it, while a copy taken
    /// before the first access creates its own list.
    /// </summary>
    struct SM_DataTableConvertData
    {
        private List<SqlParameter> _sm_sqlParameter;

        private string _sm_logCommand;

        private string _sm_logDescription;

        private string _sm_command;

        #region Properties
        /// <summary>
        /// Gibt das geloggte Command zurück.
        /// </summary>
        public string sm_logCommand
        {
            get
            {
                if (_sm_logCommand == null)
                {
                    _sm_logCommand = string.Empty;
                }

                return _sm_logCommand;
            }
            set { _sm_logCommand = value; }
        }

        /// <summary>
        /// Gibt die geloggte Beschreibung zurück.
        /// </summary>
        public string sm_logDescription
        {
            get
            {
                if (_sm_logDescription == null)
                {
                    _sm_logDescription = string.Empty;
                }

                return _sm_logDescription;
            }
            set { _sm_logDescription = value; }
        }

        /// <summary>
        /// Gibt das auszuführende Sql Command zurück.
        /// </summary>
        public string sm_command
        {
            get
            {
                if (_sm_command == null)
                {
                    _sm_command = string.Empty;
                }
                return _sm_command;
            }

            set { _sm_command = value; }
        }

        /// <summary>
        /// Gibt den zusammengebauten String aus Log und Commmand zurück.
        /// </summary>
        public string sm_completeCommand
        {
            get
            {
                // Joins the log text and the command on separate lines and trims both ends; with
                // an empty log and the command "SELECT 1", the text "\nSELECT 1\n" becomes "SELECT
                // 1".
                return string.Format("{0}\n{1}\n", sm_logCommand, sm_command).Trim();
            }
        }
        #endregion


        #region Parameter
        public SqlParameter sm_addParameter(string name, SqlDbType type, int size, Object value)
        {
            // If the name is already present, the stored parameter is returned unchanged and the
            // given type, size and value are not applied.
            SqlParameter outPara = sm_getParameter(name);

            if (outPara == null)
            {
                outPara = new SqlParameter(name, type, size);
                outPara.Value = value;

                sm_sqlParameter.Add(outPara);
            }

            return outPara;
        }

        public SqlParameter sm_addParameter(string name, Object value)
        {
            SqlParameter outPara = sm_getParameter(name);

            if (outPara == null)
            {
                outPara = new SqlParameter(name, value);

                sm_sqlParameter.Add(outPara);
            }

            return outPara;
        }

        public SqlParameter sm_getParameter(string name)
        {
            // The name comparison is exact and case-sensitive, and the method returns null when
            // nothing matches.
            return sm_sqlParameter.Find(match => match.ParameterName == name);
        }

        public string sm_getParameterValue(string name)
        {
            SqlParameter outPara = sm_getParameter(name);

            // Separates three cases for display: a missing parameter, a null value, and otherwise
            // ToString, where a DBNull value gives an empty string.
            if (outPara == null)
            {
                return "NOT USED";
            }
            else
            {
                if (outPara.Value == null)
                {
                    return "NULL";
                }
                else
                {
                    return outPara.Value.ToString();
                }
            }
        }


        public void sm_addParameter(SqlParameter[] parameter)
        {
            sm_addParameter(new List<SqlParameter>(parameter));
        }

        public void sm_addParameter(List<SqlParameter> parameter)
        {
            // Exists is checked after each add, so duplicate names inside the passed list are also
            // dropped after the first one.
            foreach (SqlParameter para in parameter)
            {
                if (!sm_sqlParameter.Exists(match => match.ParameterName == para.ParameterName))
                {
                    sm_sqlParameter.Add(para);
                }
            }
        }

        public SqlParameter[] sm_getParameter()
        {
            // Returns a new array holding the same parameter objects, so later adds or clears do
            // not change it.
            return sm_sqlParameter.ToArray();
        }

        public void sm_clearParameter()
        {
            sm_sqlParameter.Clear();
        }

        public bool sm_existsParameter()
        {
            return sm_sqlParameter.Count > 0;
        }
        #endregion

        public List<SqlParameter> sm_sqlParameter
        {
            get
            {
                if (_sm_sqlParameter == null)
                {
                    _sm_sqlParameter = new List<SqlParameter>();
                }

                return _sm_sqlParameter;
            }
        }
    }
}
