/*
 * Sets up a fresh temporary tree for each test, with a source folder holding a zip archive and a
 * Desc folder, and an empty target path. Each test runs Example.Main with one phase and both
 * folders as parameters, then checks what ended up on disk.
 */
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace ResourcesFS
{
	public class ResInstallerTests
	{
		private readonly string source, target;

		public ResInstallerTests()
		{
			string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			source = Path.Combine(root, "My Source");
			target = Path.Combine(root, "My Target");
			string content = Path.Combine(root, "Content");
			Directory.CreateDirectory(Path.Combine(content, "Sub Dir"));
			File.WriteAllText(Path.Combine(content, "A.txt"), "a");
			File.WriteAllText(Path.Combine(content, "Sub Dir", "B.txt"), "b");
			Directory.CreateDirectory(Path.Combine(source, "Desc", "Inner"));
			File.WriteAllText(Path.Combine(source, "Desc", "Inner", "C.txt"), "c");
			// Zips Content recursively with an empty filter, so the archive holds A.txt and Sub
			// Dir/B.txt as relative entries.
			new FastZip().CreateZip(Path.Combine(source, "resourceDesc.vdt"), content, true, "");
		}

		private void Run(string phase)
		{
			Example.Main(new[] { phase, "/target=" + target, "/source=" + source });
		}

		[Fact]
		public void InstallExtractsEveryEntryIntoTarget()
		{
			Run("Install");
			Assert.Equal("a", File.ReadAllText(Path.Combine(target, "A.txt")));
			Assert.Equal("b", File.ReadAllText(Path.Combine(target, "Sub Dir", "B.txt")));
		}

		[Fact]
		public void InstallHandsBrokenArchiveToHost()
		{
			File.WriteAllText(Path.Combine(source, "resourceDesc.vdt"), "no zip");
			// If a form opens during the run, the Idle handler closes it so the run can go on.
			Application.Idle += (s, e) => { if (Application.OpenForms.Count > 0) Application.OpenForms[0].Close(); };
			// Reflection's Invoke wraps whatever OnBeforeInstall or OnAfterInstall throws, so the
			// InstallException is the inner exception.
			Assert.IsType<InstallException>(Assert.Throws<TargetInvocationException>(() => Run("Install")).InnerException);
		}

		[Theory]
		[InlineData("Rollback")]
		[InlineData("Uninstall")]
		public void DeletesDescUnderSource(string phase)
		{
			Run(phase);
			Assert.False(Directory.Exists(Path.Combine(source, "Desc")));
			Assert.True(File.Exists(Path.Combine(source, "resourceDesc.vdt")));
		}

		[Fact]
		public void UninstallWithoutDescEndsQuietly()
		{
			// Recursive delete is needed because Desc still holds Inner/C.txt.
			Directory.Delete(Path.Combine(source, "Desc"), true);
			Run("Uninstall");
		}
	}
}
