using CALDARIX.Functions;
using CALDARIX.Helpers;
using Microsoft.Win32;
using System;
using System.Data;
using System.IO;

namespace SocialMap.Core.Functions.Registration
{
    /// <summary>
    /// Schnittstelle für die Trailversion
    /// </summary>
    public sealed class SM_TrialHandler
    {
        private const string TABLENAME = "trail";
        private const string COLUMNNAME = "starts";
        private readonly string FILE_NAME = "trial.dat";
        private readonly string FILE_KEY = "<TRIAL_FILE_KEY>";

        /// <summary>
        /// lokales feld für den crypter
        /// </summary>
        private AES256Crypter _crypter;
        /// <summary>
        /// lokales feld für die testversion
        /// </summary>
        private DataSet _trailData;
        /// <summary>
        /// lokales feld für den Dateinamen
        /// </summary>
        private string _sm_file;
        /// <summary>
        /// lokales feld für die anzahl der starts
        /// </summary>
        private byte _sm_starts = 0;
        /// <summary>
        /// lokales feld für den lizezz status
        /// </summary>
        private LicenseTypes _sm_licenseState = LicenseTypes.Demo;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public SM_TrialHandler()
        {
            // The crypter is bound to the file path fixed at construction; the path is resolved
            // once and cached.
            _crypter = new AES256Crypter(sm_getFile(), FILE_KEY);
        }

        /// <summary>
        /// Liefert den Dateinamen
        /// </summary>
        /// <returns></returns>
        private string sm_getFile()
        {
            // The path is built lazily, under the all-user settings directory.
            if (string.IsNullOrEmpty(_sm_file))
            {
                _sm_file = Path.Combine(SM_Enviroment.getAllUserSettingsDirectory(), FILE_NAME);
            }
            return _sm_file;
        }

        /// <summary>
        /// Liefert die Testdaten aus der Datei
        /// </summary>
        private DataTable sm_trailData
        {
            get
            {
                if (_trailData != null)
                {
                    return _trailData.Tables[TABLENAME];
                }
                return null;
            }
        }

        /// <summary>
        /// Versteckt die Datei
        /// </summary>
        private void sm_setFileAsHidden()
        {
            FileInfo inf = new FileInfo(_sm_file);

            if (inf.Exists)
            {
                // This replaces all existing attributes with Hidden alone rather than adding
                // Hidden to them.
                inf.Attributes = FileAttributes.Hidden;
            }
        }

        /// <summary>
        /// Versucht die Begrenzung für die Testversion auszulesen
        /// </summary>
        public void sm_readFile()
        {
            string md5;
            // keine informationen vorhanden
            if (!SM_Registry.getUserValueAsString(COLUMNNAME, out md5))
            {
                // erster Start: weder Zähler noch Datei, also die Testversion anlegen
                if (File.Exists(sm_getFile()))
                {
                    // A file without its registry value counts as an error; only a first run with
                    // neither present creates a new trial.
                    onError();
                    return;
                }
                createTrailFile();
                // The fresh file has zero rows, so the expected hash is that of "00".
                md5 = CryptFunctions.getMd5Hash(00.ToString("00"));
            }
            _trailData = _crypter.decrypt(TABLENAME);

            // The decrypted set must contain the table, or no trial is granted.
            if (sm_trailData == null)
            {
                onError();
                return;
            }
            else if (CryptFunctions.getMd5Hash(sm_trailData.Rows.Count.ToString("00")) != md5)
            {
                onError();
                return;
            }
            else if (sm_trailData.Rows.Count > 30)
            {
                onError();
                return;
            }
            else if (md5 == CryptFunctions.getMd5Hash(30.ToString()))
            {
                onError();
                return;
            }
            else
            {
                // The count has already been checked to be at most 30, so it fits in a byte.
                _sm_starts = (byte)sm_trailData.Rows.Count;
                _sm_licenseState = LicenseTypes.Trial;
            }
        }

        /// <summary>
        /// Liefert die noch übrigen Starts für die Testversion
        /// </summary>
        public byte sm_availableStarts
        {
            get
            {
                // For example, 12 starts leaves 30 - 12 = 18.
                return (byte)(sm_maxStarts - sm_starts);
            }
        }

        /// <summary>
        /// Liefert die Anzahl der bereits gemachten Testversion-Starts
        /// </summary>
        public byte sm_starts
        {
            get
            {
                return _sm_starts;
            }
        }

        /// <summary>
        /// Liefert die Maximale Anzahl der Starts für die Testversion
        /// </summary>
        public byte sm_maxStarts
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        /// Manipulation oder Demoversion
        /// </summary>
        private void onError()
        {
            // The state is set to Demo before throwing, so callers that catch the exception still
            // see Demo.
            _sm_licenseState = LicenseTypes.Demo;
            throw new Exception("triallicense is expired");
        }

        /// <summary>
        /// Legt die Datei für die Testversion neu an
        /// </summary>
        private void createTrailFile()
        {
            _trailData = getBaseSchema;
            // der Schlüssel des Benutzers, den sonst die Installation anlegt
            Registry.CurrentUser.CreateSubKey(string.Join("\\", SM_Registry.RegistryPath_HKCU)).Close();
            // The registry value and the file are created together, both representing zero starts.
            SM_Registry.setUserValue(COLUMNNAME, CryptFunctions.getMd5Hash(00.ToString("00")));
            _crypter.encrypt(_trailData, true);
        }
       
        /// <summary>
        /// das Grundtabellenschema
        /// </summary>
        private DataSet getBaseSchema
        {
            get
            {
                DataSet dset = new DataSet(TABLENAME);
                DataTable table = new DataTable(TABLENAME);
                table.Columns.Add(COLUMNNAME, typeof(DateTime));
                dset.Tables.Add(table);
                return dset;
            }
        }

        /// <summary>
        /// Fügt in die Datei einen neuen Eintrag hinzu
        /// </summary>
        public void sm_update()
        {
            // This requires a successful sm_readFile() first; otherwise sm_trailData is null.
            sm_trailData.Rows.Add(DateTime.Now);
            // The registry hash and the file are rewritten together so that the next sm_readFile()
            // finds matching counts.
            SM_Registry.setUserValue(COLUMNNAME, CryptFunctions.getMd5Hash(sm_trailData.Rows.Count.ToString("00")));
            _crypter.encrypt(_trailData, true);
            _sm_starts = (byte)sm_trailData.Rows.Count;
        }

        /// <summary>
        /// Liefert welche Lizenz verwendet wird
        /// </summary>
        public LicenseTypes sm_licenseState
        {
            get
            {
                return _sm_licenseState;
            }
        }
    }
}
