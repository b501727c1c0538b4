// Stand-in for LogicNP.CryptoLicensing: a plain stand-in that holds no key, never reports a valid or evaluation licence and refuses every code.
using System.IO;

namespace LogicNP.CryptoLicensing
{
    public enum LicenseStatus
    {
        Valid,
        NotValidated,
        SerialCodeInvalid,
        SignatureInvalid,
        Expired,
        ActivationFailed,
        UsageDaysExceeded,
        UniqueUsageDaysExceeded,
        GenericFailure,
        HostAssemblyDifferent,
        EvaluationExpired
    }

    public enum LicenseStorageMode
    {
        ToFile
    }

    /// <summary>
    /// Stores a licence code in a file; no code is ever accepted.
    /// </summary>
    public class CryptoLicense
    {
        /// <summary>
        /// The validation key is not kept: this stand-in checks nothing against it.
        /// </summary>
        public CryptoLicense(LicenseStorageMode storageMode, string validationKey)
        {
        }

        public string FileStoragePath { get; set; }

        public string LicenseCode { get; set; }

        public LicenseStatus Status { get; private set; } = LicenseStatus.NotValidated;

        public int RemainingUsageDays => 0;

        public int MaxUsageDays => 0;

        /// <summary>
        /// Reads the stored code, if the file exists, and checks it.
        /// </summary>
        public bool Load()
        {
            if (!File.Exists(FileStoragePath))
            {
                return false;
            }
            LicenseCode = File.ReadAllText(FileStoragePath);
            return ValidateSignature();
        }

        public void Save()
        {
            File.WriteAllText(FileStoragePath, LicenseCode);
        }

        /// <summary>
        /// Refuses every code: NotValidated for an empty one, SignatureInvalid for any other.
        /// </summary>
        public bool ValidateSignature()
        {
            Status = string.IsNullOrEmpty(LicenseCode) ? LicenseStatus.NotValidated : LicenseStatus.SignatureInvalid;
            return false;
        }

        public bool IsEvaluationLicense()
        {
            return false;
        }
    }
}
