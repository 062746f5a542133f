/*
 * The licence service the manager works through on this machine. Settings (ConfigKey names) are
 * kept as JSON in the service's folder; installed licences are files in its Licenses folder, the
 * active one read first; activation requests and telemetry go to the licence server. Licence data
 * is encrypted and signed for the licence engine (ILicenseService2), which isn't here: no licence
 * data is read, every one is refused.
 * Members that no job of the manager calls are not supported.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using ObriNo.Licensing.Core;

namespace Licensing
{
    internal sealed class LocalLicenseService : ILicenseService
    {
        private const string SettingsFileName = "settings.json";

        private const string LicenseFolderName = "Licenses";

        private const string LicenseFileExtension = ".lic";

        /// <summary>
        /// The setting that names the active licence's file.
        /// </summary>
        private const string ActiveLicenseSetting = "ActiveLicense";

        private readonly string folder;

        public LocalLicenseService(string folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// The folder of the user's licence settings and licences.
        /// </summary>
        public static string DefaultFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Obrino", "Licensing");

        private string SettingsPath => Path.Combine(this.folder, SettingsFileName);

        private string LicensePath => Path.Combine(this.folder, LicenseFolderName);

        public string GetText(string key)
        {
            return this.ReadSettings().TryGetValue(key, out string value) ? value : null;
        }

        public void SetText(string key, string value)
        {
            Dictionary<string, string> settings = this.ReadSettings();
            if (value == null)
            {
                settings.Remove(key);
            }
            else
            {
                settings[key] = value;
            }
            Directory.CreateDirectory(this.folder);
            File.WriteAllText(this.SettingsPath, JsonSerializer.Serialize(settings));
        }

        private Dictionary<string, string> ReadSettings()
        {
            return File.Exists(this.SettingsPath)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(this.SettingsPath))
                : new Dictionary<string, string>();
        }

        public ActivationResult Query(string text1, string text2, string text3, string text4, int number)
        {
            int status = LicenseServer.ActivationServer.Activate(text1, text2, text3, text4, number, out byte[] licenseData);
            return new ActivationResult((ActivationError)status, licenseData);
        }

        public ILicenseData ReadRecord(byte[] data)
        {
            throw new InvalidDataException("The licence data can't be read.");
        }

        public void Save(byte[] data, ILicenseData license)
        {
            Directory.CreateDirectory(this.LicensePath);
            File.WriteAllBytes(Path.Combine(this.LicensePath, license.GetIdentifier() + LicenseFileExtension), data);
        }

        public bool Remove(byte[] data)
        {
            string file = this.FindLicenseFile(data);
            if (file != null)
            {
                File.Delete(file);
            }
            return file != null;
        }

        public bool SetActive(byte[] data)
        {
            string file = this.FindLicenseFile(data);
            if (file != null)
            {
                this.SetText(ActiveLicenseSetting, Path.GetFileName(file));
            }
            return file != null;
        }

        private string FindLicenseFile(byte[] data)
        {
            return this.GetLicenseFiles().FirstOrDefault(f => File.ReadAllBytes(f).SequenceEqual(data));
        }

        public int GetCount()
        {
            return this.GetLicenseFiles().Length;
        }

        /// <summary>
        /// Reads the index-th installed licence (the active one first, then by file name order); name is not used.
        /// </summary>
        public byte[] ReadBlock(string name, int index)
        {
            return File.ReadAllBytes(this.GetLicenseFiles()[index]);
        }

        private string[] GetLicenseFiles()
        {
            string active = this.GetText(ActiveLicenseSetting);
            return Directory.Exists(this.LicensePath)
                ? Directory.GetFiles(this.LicensePath, "*" + LicenseFileExtension).OrderBy(f => Path.GetFileName(f) != active).ThenBy(f => f, StringComparer.Ordinal).ToArray()
                : new string[0];
        }

        public DateTime GetExpiry(byte[] data) => throw new NotSupportedException();

        public ILicenseProvider Request(byte[] data) => throw new NotSupportedException();

        public void Apply(byte[] data, ILicenseData license, Mode mode) => throw new NotSupportedException();

        public DecodedData Decode(byte[] data) => throw new NotSupportedException();

        /// <summary>
        /// Sends a telemetry report named code (user name, e-mail, machine id, product version, time) to
        /// the licence server; the licence is not sent. Gives the server's answer.
        /// </summary>
        public int Register(string code, ILicenseData license, string text1, string text2, string text3, string text4, double number)
        {
            return LicenseServer.TelemetryServer.Receive(code, text1, text2, text3, text4, number);
        }

        public AvailableVersionInfo[] GetAvailableVersions(string text1, string text2, int number) => throw new NotSupportedException();

        public IDataStorage ReadStorage(byte[] data) => throw new NotSupportedException();
    }
}
