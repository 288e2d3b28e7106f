using SocialMap.Core;

namespace SocialMap.Core.Models
{
    /// <summary>
    /// Rights profile for one area. Instances come only from the static presets, and afterwards the
    /// Deny methods can only clear flags, never set them.
    /// </summary>
    public sealed class SM_AccessRightViewModel
    {
        private bool _Visible = false;
        private bool _Enable = false;
        private bool _Change = false;
        private bool _Delete = false;
        private bool _Create = false;
        private bool _Read = false;
        private bool _Anonym = false;
        private bool _Pseudo = false;
        
        /// <summary>
        /// Standard access mask for anonyme users, which allows only
        /// the anonymous mode. The user can not switch to real data.
        /// </summary>
        public static SM_AccessRightViewModel AccessAnonym
        {
            // Each preset getter returns a new instance, so narrowing one caller's copy never
            // affects another caller or later reads. Argument order is enable, visible, create,
            // change, delete, read, anonym, pseudo. Here the area is visible but not enabled, and
            // only the anonym flag is set.
            get { return new SM_AccessRightViewModel(false, true, false, false, false, false, true, false); }
        }

        /// <summary>
        /// Standard access mask for anonyme and pseudo users, which allows 
        /// the anonymous mode and the pseudo mode.
        /// </summary>
        public static SM_AccessRightViewModel AccessAnonymPseudo
        {
            // Visible and readable, not enabled, with both anonym and pseudo flags set.
            get { return new SM_AccessRightViewModel(false, true, false, false, false, true, true, true); }
        }

        /// <summary>
        /// Standard access mask for pseudo user, which allows 
        /// the pseudo mode access only.
        /// </summary>
        public static SM_AccessRightViewModel AccessPseudo
        {
            // Visible and readable, not enabled, with the pseudo flag only.
            get { return new SM_AccessRightViewModel(false, true, false, false, false, true, false, true); }
        }
        /// <summary>
        /// Standard access mask for developer mode - or registered user, which allows 
        /// the developer mode access only.
        /// </summary>
        public static SM_AccessRightViewModel AccessFull
        {
            // Enabled, visible, and allowed to create, change, delete and read. The anonym and
            // pseudo flags are both false.
            get { return new SM_AccessRightViewModel(true, true, true, true, true, true, false, false); }
        }

        /// <summary>
        /// Standard access mask for an area which is not represented in one of the
        /// other standard access modes, which allows only visible but disabled access.
        /// </summary>
        public static SM_AccessRightViewModel AccessNone
        {
            // Only visible is set. Every other flag is false.
            get { return new SM_AccessRightViewModel(false, true, false, false, false, false, false, false); }
        }

        /// <summary>
        /// Standard access mask for an area which is not changable for user
        /// however, which can be read.
        /// </summary>
        public static SM_AccessRightViewModel AccessReadonly
        {
            // Enabled, visible and readable, with no create, change or delete.
            get { return new SM_AccessRightViewModel(true, true, false, false, false, true, false, false); }
        }

        /// <summary>
        /// Parameter order differs from field order. Callers must pass enable first and visible
        /// second, because two bools swapped here would compile without error.
        /// </summary>
        private SM_AccessRightViewModel(bool enable,bool visible,bool create,bool change,bool delete,bool read,bool anoym,bool pseudo)
        {
            _Change = change;
            _Create = create;
            _Delete = delete; 
            _Enable = enable;
            _Visible = visible;
            _Read = read;
            _Anonym = anoym;
            _Pseudo = pseudo;
        }

        /// <summary>
        /// Disallow change 
        /// </summary>
        public void DenyChange()
        {
            _Change = false;
        }

        /// <summary>
        /// Disallow read 
        /// </summary>
        public void DenyRead()
        {
            _Read = false;
        }

        /// <summary>
        /// Disallow delete 
        /// </summary>
        public void DenyDelete()
        {
            _Delete = false;
        }

        /// <summary>
        /// Disallow create 
        /// </summary>
        public void DenyCreate()
        {
            _Create = false;
        }
        
        /// <summary>
        /// Disallow enable 
        /// </summary>
        public void DenyEnable()
        {
            // Visible cannot be denied, so an area stays shown even after its enabled flag is
            // cleared.
            _Enable = false;
        }

        public bool Read
        {
            get { return _Read; }
        }

        public bool Change
        {
            get { return _Change; }
        }

        public bool Delete
        {
            get { return _Delete; }
        }
        public bool Anonym
        {
            get { return _Anonym; }
        }

        public bool Pseudo
        {
            get { return _Pseudo; }
        }

        public bool Create
        {
            get { return _Create; }
        }

        public bool Enabled
        {
            get { return _Enable; }
        }

        public bool Visible
        {
            get { return _Visible; }
        }
    }
}
