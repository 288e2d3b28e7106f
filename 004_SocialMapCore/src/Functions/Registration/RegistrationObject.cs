/*
 * Holds the registration and product data read from a license XML document. The XmlDocument
 * constructor pulls each field by tag name through LicenseHandler.getItem and splits the module
 * entry into a list. All values stay strings, and properties can be set again afterwards. The
 * parameterless constructor leaves every field null so the object can be filled through its
 * setters. The expiry getter is the only property that transforms its stored value.
 */
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SocialMap.Core.Functions.Registration
{
    public class RegistrationObject:IDisposable
    {
        private string _FirstName;
        private string _LastName;
        private string _Institution;
        private string _Email;
        private string _ActivationKey;
        private string _ProductName;
        private string _ProductEdition;
        private string _ProductVersionName;
        private string _ProductVersion;
        private string _ProductRegistrationDate;
        private string _ProductExpiresDate;
        private string _ProductLicenseKeyHash;
        private string _Newsletter;
        private StringCollection _ProductModuleList;

        /// <summary>
        /// With a null document nothing is read, and the object ends up like one from the
        /// parameterless constructor. Otherwise every field is filled from the document, one tag
        /// per property.
        /// </summary>
        public RegistrationObject(XmlDocument licFile)
        {
            if (licFile!=null)
            {
                SM_FirstName = LicenseHandler.getItem(licFile, "firstname");
                SM_LastName = LicenseHandler.getItem(licFile, "lastname");
                SM_Institution = LicenseHandler.getItem(licFile, "institution");
                SM_Email = LicenseHandler.getItem(licFile, "email");
                SM_ActivationKey = LicenseHandler.getItem(licFile, "key");
                SM_ProductName = LicenseHandler.getItem(licFile, "productname");
                SM_ProductEdition = LicenseHandler.getItem(licFile, "edition");
                SM_ProductVersionName = LicenseHandler.getItem(licFile, "versionname");
                SM_ProductVersion = LicenseHandler.getItem(licFile, "version");
                SM_ProductRegistrationDate = LicenseHandler.getItem(licFile, "registered");
                SM_ProductExpiresDate = LicenseHandler.getItem(licFile, "expires");
                SM_ProductLicenseKeyHash = LicenseHandler.getItem(licFile, "licensekey");
                SM_Newsletter = LicenseHandler.getItem(licFile, "newsletter");
                
                StringCollection modules = new StringCollection();

                // The modules arrive as one item separated by '/'. For example, "base/export"
                // yields the two entries "base" and "export". Split is called without options, so
                // "a//b" yields an empty middle entry.
                string modulefile = LicenseHandler.getItem(licFile, "module");
                string[] modulelist = modulefile.Split('/');
                foreach (string line in modulelist)
                {
                    modules.Add(line);    
                }
                SM_ProductModuleList = modules;
            }
        }

        /// <summary>
        /// Every field starts null, so SM_ProductModuleList and each string property return null
        /// until a value is assigned.
        /// </summary>
        public RegistrationObject() { }

        public StringCollection SM_ProductModuleList
        {
            get { return _ProductModuleList; }
            set { _ProductModuleList = value; }
        }

        public string SM_Newsletter
        {
            get { return _Newsletter; }
            set { _Newsletter = value; }
        }

        public string SM_ProductLicenseKeyHash
        {
            get { return _ProductLicenseKeyHash; }
            set { _ProductLicenseKeyHash = value; }
        }

        /// <summary>
        /// The getter replaces the sentinel expiry value with the localized "unlimited" text, while
        /// the setter stores the raw string. A value read back can therefore differ from the one
        /// set, and it is not guaranteed to parse as a date.
        /// </summary>
        public string SM_ProductExpiresDate
        {
            get
            {
                if (_ProductExpiresDate == "9999-12-31")
                {
                    return CALDARIX.Helpers.Language.Instance().SM_GetText("dialogregistration.LicenseUnlimited");
                }
                else
                {
                    return _ProductExpiresDate;
                }
            }
            set { _ProductExpiresDate = value; }
        }

        public string SM_ProductRegistrationDate
        {
            get { return _ProductRegistrationDate; }
            set { _ProductRegistrationDate = value; }
        }

        public string SM_ProductVersion
        {
            get { return _ProductVersion; }
            set { _ProductVersion = value; }
        }

        public string SM_ProductVersionName
        {
            get { return _ProductVersionName; }
            set { _ProductVersionName = value; }
        }

        public string SM_ProductEdition
        {
            get { return _ProductEdition; }
            set { _ProductEdition = value; }
        }

        public string SM_ProductName
        {
            get { return _ProductName; }
            set { _ProductName = value; }
        }

        public string SM_ActivationKey
        {
            get { return _ActivationKey; }
            set { _ActivationKey = value; }
        }

        public string SM_Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public string SM_Institution
        {
            get { return _Institution; }
            set { _Institution = value; }
        }

        public string SM_LastName
        {
            get { return _LastName; }
            set { _LastName = value; }
        }

        public string SM_FirstName
        {
            get { return _FirstName; }
            set { _FirstName = value; }
        }

        public void Dispose()
        {
            
        }
    }
}
