// Stand-in for the setup's host (InstallUtil.exe or a Windows setup's custom actions): Mono's
// installutil sets no Context, its InstallContext lowercases the values, and its Installer.Install,
// Commit, Rollback and Uninstall raise no events, so this program does the host's part.
// Usage: Example.exe Install|Commit|Rollback|Uninstall /target=DIR /source=DIR
using System.Collections;
using System.Configuration.Install;
using System.Reflection;

namespace ResourcesFS
{
	public static class Example
	{
		public static void Main(string[] args)
		{
			ResInstaller installer = new ResInstaller();
			installer.Context = new InstallContext();
			for (int i = 1; i < args.Length; i++)
			{
				string[] pair = args[i].TrimStart('/').Split(new char[] { '=' }, 2);
				installer.Context.Parameters[pair[0]] = pair[1];
			}
			string[] events;
			switch (args[0])
			{
				case "Install": events = new string[] { "OnBeforeInstall", "OnAfterInstall" }; break;
				case "Commit": events = new string[] { "OnCommitting", "OnCommitted" }; break;
				case "Rollback": events = new string[] { "OnBeforeRollback", "OnAfterRollback" }; break;
				case "Uninstall": events = new string[] { "OnBeforeUninstall", "OnAfterUninstall" }; break;
				default: throw new System.ArgumentException(args[0]);
			}
			foreach (string name in events)
			{
				typeof(Installer).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { new Hashtable() });
			}
			installer.Dispose();
		}
	}
}
