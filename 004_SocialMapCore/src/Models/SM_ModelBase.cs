namespace SocialMap.Core.Models
{
    /// <summary>
    /// Basisklasse aller Modelle: ein Modell hat eine Guid, einen Namen und eine Reihenfolge.
    /// </summary>
    public abstract class SM_ModelBase
    {
        /// <summary>
        /// lokales Feld für die Guid
        /// </summary>
        protected string _sm_guid;

        /// <summary>
        /// lokales Feld für den Namen
        /// </summary>
        protected string _sm_name;

        /// <summary>
        /// lokales Feld für die Reihenfolge
        /// </summary>
        protected int _sm_order;

        /// <summary>
        /// Default Konstruktor
        /// </summary>
        protected SM_ModelBase()
        {
        }

        /// <summary>
        /// Die Guid des Modells
        /// </summary>
        public virtual string sm_guid
        {
            get { return _sm_guid; }
            set { _sm_guid = value; }
        }

        /// <summary>
        /// Der Name des Modells
        /// </summary>
        public virtual string sm_name
        {
            get { return _sm_name; }
            set { _sm_name = value; }
        }

        /// <summary>
        /// Die Reihenfolge des Modells
        /// </summary>
        public virtual int sm_order
        {
            get { return _sm_order; }
            set { _sm_order = value; }
        }
    }
}
