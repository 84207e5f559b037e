/*
 * Checks that the provider's installer, on Commit, writes a ProgId key and a CLSID key under
 * HKEY_CLASSES_ROOT that point at each other. It also checks that Uninstall then removes both key
 * trees, so a passing run leaves neither key behind.
 */
using System.Collections;
using CaoProv.LanroNor.Nextage;
using Microsoft.Win32;
using Xunit;

namespace NextageCaoProv.Tests
{
    public class InstallTests
    {
        private const string ProgId = "CaoProv.LanroNor.NextageApi";
        private const string Clsid = "{0c412f03-0c66-4111-9f04-47e65288425f}";

        [Fact]
        public void CommitRegistersTheProgIdAndUninstallRemovesIt()
        {
            ProviderInstaller installer = new ProviderInstaller();

            installer.Commit(new Hashtable());
            Assert.Equal(Clsid, Registry.GetValue(@"HKEY_CLASSES_ROOT\" + ProgId + @"\CLSID", "", null));
            Assert.Equal(ProgId, Registry.GetValue(@"HKEY_CLASSES_ROOT\CLSID\" + Clsid + @"\ProgID", "", null));

            installer.Uninstall(null);
            Assert.Null(Registry.ClassesRoot.OpenSubKey(ProgId));
            Assert.Null(Registry.ClassesRoot.OpenSubKey(@"CLSID\" + Clsid));
        }
    }
}
