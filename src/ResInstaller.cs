using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;

namespace ResourcesFS
{
	/// <summary>
	/// Der RunInstaller ist der "Knackpunkt" und Voraussetzung, 
	/// damit das Installationsprogramm 
	/// diese Klasse instantiieren und die Methoden aufrufen kann.
	/// </summary>
	[RunInstaller(true)]
	public class ResInstaller : Installer
	{
		private System.ComponentModel.IContainer components;
		public ResInstaller()
		{
			InitializeComponent();
			Committing += new InstallEventHandler(ALADINInstallerClass_Committing);
			Committed += new InstallEventHandler(ALADINInstallerClass_Committed);
			AfterInstall += new InstallEventHandler(ALADINInstallerClass_Install);
			BeforeRollback += new InstallEventHandler(ALADINInstallerClass_RollBack);
			BeforeUninstall += new InstallEventHandler(ALADINInstallerClass_Uninstall);
			
		}
		private void ALADINInstallerClass_Committing(object sender, InstallEventArgs e)
		{

		}
		private void ALADINInstallerClass_Committed(object sender, InstallEventArgs e)
		{

		}
		private void ALADINInstallerClass_Install(object sender, InstallEventArgs e)
		{
			
			try
			{
				string copyTo = Context.Parameters["target"];
				string copyFrom = Context.Parameters["source"];

                try
                {
                    // Unzip datei
                    copyFrom = System.IO.Path.Combine(copyFrom, "resourceDesc.vdt");
                    FastZip fastZip = new FastZip();                                      
                    // An empty file filter makes FastZip extract every entry of the archive into
                    // the target folder, keeping its folder structure.
                    fastZip.ExtractZip(copyFrom, copyTo, "");
                }
                catch (Exception ezip)
                {
                    // The error is shown and handed on to the host, which then rolls the installation back.
                    MessageBox.Show(ezip.Message);
                    throw new InstallException(ezip.Message, ezip);
                }
            }
			catch (Exception ce) when (!(ce is InstallException))
			{
                MessageBox.Show("File-Copy-Error:" + Environment.NewLine + ce.Message, "File-Copy-Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
		}
		private void ALADINInstallerClass_RollBack(object sender, InstallEventArgs e)
		{
			
			// Rollback removes the Desc folder beneath the "source" parameter.
			string folder = Context.Parameters["source"];
			DeleteResources(folder);
		}
		private void ALADINInstallerClass_Uninstall(object sender, InstallEventArgs e)
		{
			
			string folder = Context.Parameters["source"];
			DeleteResources(folder);
		}
		#region internals
		
		private void DeleteResources(string folder)
		{
			// Any failure here, such as a missing folder or a null parameter, is ignored so that
			// rollback and uninstall are never interrupted.
			try
			{
                folder = Path.Combine(folder, "Desc");
                // Deletes recursively, so everything inside Desc is removed as well.
                Directory.Delete(folder, true);               
			}
			catch (Exception)
			{
				//no warinings over deinstallation
			}
		}

		#endregion  // internals


		/// <summary>
		/// Nach jedem Install bzw. Rollback bzw. Deinstall Aufruf wird 'Dispose' aufgerufen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Vom Designer erzeugte Methoden
		
		/// <summary>
		/// Vom SharpDevelop- oder Windows.Forms-Designer erzeugte Methode.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
	
		#endregion
	
	}
}
