/*
 * Hooks the provider's COM server registration into the standard .NET installer pipeline. When
 * installation commits, it registers the COM server for this assembly; on rollback or uninstall,
 * it removes that registration.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Reflection;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.LanroNor.Nextage
{
    /// <summary>
    /// RunInstaller(true) lets installer tools find and run this class from the assembly.
    /// </summary>
    [RunInstaller(true)]
    public class ProviderInstaller : Installer
    {
        public override void Commit(IDictionary stateSaver)
        {
            // すべての必要ファイルがインストールされた後に呼び出されます。
            CaoManagedProvController.RegisterComServer(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Rollback and Uninstall make the same unregister call, so both undo what Commit
        /// registered.
        /// </summary>
        public override void Rollback(IDictionary savedState)
        {
            // インストールがロールバックする場合に呼び出されます。
            CaoManagedProvController.UnregisterComServer(Assembly.GetExecutingAssembly());
        }

        public override void Uninstall(IDictionary savedState)
        {
            //アンインストール時に呼び出されます。
            CaoManagedProvController.UnregisterComServer(Assembly.GetExecutingAssembly());
        }
    }
}
