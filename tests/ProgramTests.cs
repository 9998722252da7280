using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using Xunit;

namespace datapack_generator.Tests
{
    public class ProgramTests
    {
        // Runs the built Program.dll in a pseudo-terminal, since Console.ReadKey refuses
        // redirected input, from a folder four levels below root, so Datapacks/ lands in root.
        private static string Run(string root, string name, string description, string namespacename)
        {
            // Working folder four levels down
            string workdir = Path.Combine(root, "a", "b", "c", "d");
            Directory.CreateDirectory(workdir);
            string dll = Path.Combine(AppContext.BaseDirectory, "Program.dll");
            ProcessStartInfo start = new ProcessStartInfo("script", "-qec \"dotnet '" + dll + "'\" /dev/null")
            {
                WorkingDirectory = workdir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            using (Process process = Process.Start(start))
            {
                // Read the output while the program runs, then type one key, the three lines, one key
                var output = process.StandardOutput.ReadToEndAsync();
                process.StandardInput.Write("\n" + name + "\n" + description + "\n" + namespacename + "\n\n");
                process.StandardInput.Flush();
                Assert.True(process.WaitForExit(60000), "the program did not exit");
                process.StandardInput.Close();
                return output.Result;
            }
        }

        [Fact]
        public void CreatesThePackSkeleton()
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            string description = "Says \"hi\" \\ twice";
            string output = Run(root, "My Pack", description, "mypack");

            // The six files exist
            string pack = Path.Combine(root, "Datapacks", "My Pack");
            string tags = Path.Combine(pack, "data", "minecraft", "tags", "functions");
            string functions = Path.Combine(pack, "data", "mypack", "functions");
            foreach (string file in new[] { "load.mcfunction", "tick.mcfunction", "function.mcfunction" })
            {
                Assert.True(File.Exists(Path.Combine(functions, file)), file);
            }

            // pack.mcmeta is JSON with pack_format 6 and the description as typed
            using (JsonDocument meta = JsonDocument.Parse(File.ReadAllText(Path.Combine(pack, "pack.mcmeta"))))
            {
                JsonElement packElement = meta.RootElement.GetProperty("pack");
                Assert.Equal(6, packElement.GetProperty("pack_format").GetInt32());
                Assert.Equal(description, packElement.GetProperty("description").GetString());
            }

            // The load and tick tags name the namespace's functions
            foreach (string hook in new[] { "load", "tick" })
            {
                using (JsonDocument tag = JsonDocument.Parse(File.ReadAllText(Path.Combine(tags, hook + ".json"))))
                {
                    Assert.Equal("mypack:" + hook, tag.RootElement.GetProperty("values")[0].GetString());
                }
            }
            Assert.Contains("Secssefuly Created Datapack!", output);
            Directory.Delete(root, true);
        }

        [Fact]
        public void ReportsAFailedStep()
        {
            // A file named Datapacks stands where the folder must go, so no step can write
            string root = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(root, "Datapacks"), "");

            string output = Run(root, "My Pack", "desc", "mypack");
            Assert.Contains("The Datapack could not be fully created.", output);
            Assert.DoesNotContain("Secssefuly Created Datapack!", output);
            Directory.Delete(root, true);
        }

        [Fact]
        public void RefusesAnExistingPack()
        {
            string root = Directory.CreateTempSubdirectory().FullName;
            string pack = Path.Combine(root, "Datapacks", "Taken");
            Directory.CreateDirectory(pack);

            // The program stops before writing anything
            string output = Run(root, "Taken", "desc", "taken");
            Assert.Contains("That Datapack exists already.", output);
            Assert.Empty(Directory.EnumerateFileSystemEntries(pack));
            Directory.Delete(root, true);
        }
    }
}
