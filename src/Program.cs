/*
 * Asks on the console for a datapack name, description and namespace, then builds a Minecraft
 * datapack folder under a Datapacks directory four levels above the working directory. It writes
 * pack.mcmeta, load and tick function tags under the minecraft namespace, and three function files
 * under the chosen namespace. Each step runs in its own try block, so one failure does not stop
 * the later steps; any failure sets a shared flag that picks the final message.
 */
using System;
using System.IO;
using System.Threading;

namespace datapack_generator
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Welcome To Datapack Generator! by sampleauthor!");
            Console.WriteLine("\nPress any key to continue . . .");
            Console.ReadKey();
            Console.Clear();
            Console.WriteLine("Type The Name of your Datapack");
            // The name is used as-is as the folder name; a null from ReadLine at end of input
            // concatenates as an empty string, which leaves only the Datapacks folder as the path.
            string dpname = Console.ReadLine();
            Console.WriteLine("\nType The Description of your Datapack");
            string dpdesc = Console.ReadLine();
            Console.WriteLine("\nType The Name of the Datapack Without big letters, space, special chars and only english..");
            // The namespace is inserted unchanged into both folder paths and the tag values; for
            // example, "mypack" gives the folder data/mypack/functions and the tag value
            // "mypack:load".
            string namespacename = Console.ReadLine();

            // Create New Datapack
            string path = @"../../../../Datapacks/" + dpname;
            // Set by any step that fails, so the end does not report success
            bool failed = false;

            try
            {
                // An existing folder ends the process with exit code 0 after a two-second pause,
                // so no existing file is overwritten and the final message never shows.
                if (Directory.Exists(path))
                {
                    Console.WriteLine("That Datapack exists already.");
                    Thread.Sleep(2000);
                    Environment.Exit(0);
                }
                // CreateDirectory also creates the Datapacks folder and any other missing parent
                // folders.
                Directory.CreateDirectory(path);
            }
            catch (Exception e)
            {
                // A failure here is printed and noted; the steps below still run and each prints
                // its own error.
                failed = true;
                // ToString prints the exception type, message and stack trace.
                Console.WriteLine("The process failed: {0}", e.ToString());
            }
            // Create Pack.Mcmeta
            string packmcmeta = @"../../../../Datapacks/" + dpname + "/pack.mcmeta";
            // Minecraft Text
            try
            {
                // File.Create replaces any existing file, and the using block closes the stream
                // even if the write throws.
                using (FileStream fs = File.Create(packmcmeta))
                {
                    // Backslashes are escaped before quotes; in the other order, the backslashes
                    // added before quotes would be doubled again. For example, say "hi" \o becomes
                    // say \"hi\" \\o, and a null description becomes empty.
                    string escapedDesc = (dpdesc ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
                    // GetBytes returns only the encoded text; the true flag affects only
                    // GetPreamble, so no byte-order mark is written. The pack_format value is
                    // written exactly as given.
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes("{\n\t\"pack\": {\n\t\t\"pack_format\": 6, \n\t\t\"description\": \"" + escapedDesc + "\"\n\t}\n}");
                    fs.Write(info, 0, info.Length);

                }
            }
            catch (Exception ex)
            {
                failed = true;
                Console.WriteLine(ex.ToString());
            }

            // Load Tags
            // Create Path
            string loadpath = @"../../../../Datapacks/" + dpname + "/data/minecraft/tags/functions";
            // Create Directory
            try
            { Directory.CreateDirectory(loadpath); }
            catch (Exception e)
            {
                failed = true;
                Console.WriteLine("The process failed: {0}", e.ToString());
            }


            // Create Core Path
            string corepath = @"../../../../Datapacks/" + dpname + "/data/" + namespacename + "/functions";
            // Create Directory
            try
            { Directory.CreateDirectory(corepath); }
            catch (Exception e)
            {
                failed = true;
                Console.WriteLine("The process failed: {0}", e.ToString());
            }


            // Load Functions
            // - Load.Json
            string loadjson = @"../../../../Datapacks/" + dpname + "/data/minecraft/tags/functions/load.json";
            // Minecraft Text
            try
            {
                // The write depends on the tags folder created earlier; if that step failed,
                // File.Create throws and this block prints its own error.
                using (FileStream fs = File.Create(loadjson))
                {
                    // The tag names the namespace's load function, which matches the
                    // load.mcfunction file written below.
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes("{\n\t\"values\": [\n\t\t\"" + namespacename + ":load\"\n\t]\n}");
                    fs.Write(info, 0, info.Length);
                }
            }
            catch (Exception ex)
            {
                failed = true;
                Console.WriteLine(ex.ToString());
            }

            // - Tick.Json
            string tickjson = @"../../../../Datapacks/" + dpname + "/data/minecraft/tags/functions/tick.json";
            // Minecraft Text
            try
            {
                using (FileStream fs = File.Create(tickjson))
                {
                    // The tag names the namespace's tick function, which matches the
                    // tick.mcfunction file written below.
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes("{\n\t\"values\": [\n\t\t\"" + namespacename + ":tick\"\n\t]\n}");
                    fs.Write(info, 0, info.Length);

                }
            }
            catch (Exception ex)
            {
                failed = true;
                Console.WriteLine(ex.ToString());
            }

            // Cores Functions
            // - Tick.MCfunction
            string tickmc = @"../../../../Datapacks/" + dpname + "/data/" + namespacename + "/functions/tick.mcfunction";
            // Minecraft Text
            try
            {
                // The write needs the functions folder from the core path step.
                using (FileStream fs = File.Create(tickmc))
                {
                    // Each function file holds only a line starting with #, so it is a comment and
                    // runs no commands.
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes("#tick function, runs every tick");
                    fs.Write(info, 0, info.Length);

                }
            }
            catch (Exception ex)
            {
                failed = true;
                Console.WriteLine(ex.ToString());
            }

            // - Load.MCfunction
            string loadmc = @"../../../../Datapacks/" + dpname + "/data/" + namespacename + "/functions/load.mcfunction";
            // Minecraft Text
            try
            {
                using (FileStream fs = File.Create(loadmc))
                {
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes("#load function, runs on every loading.");
                    fs.Write(info, 0, info.Length);

                }
            }
            catch (Exception ex)
            {
                failed = true;
                Console.WriteLine(ex.ToString());
            }

            // - Function.MCfunction
            string funcmc = @"../../../../Datapacks/" + dpname + "/data/" + namespacename + "/functions/function.mcfunction";
            // Minecraft Text
            try
            {
                using (FileStream fs = File.Create(funcmc))
                {
                    byte[] info = new System.Text.UTF8Encoding(true).GetBytes("#normal function, runs on command.");
                    fs.Write(info, 0, info.Length);

                }
            }
            catch (Exception ex)
            {
                failed = true;
                Console.WriteLine(ex.ToString());
            }

            // END!
            // After a failed step the screen keeps the printed errors and reports the failure
            if (failed)
            {
                // The screen is not cleared here, so the errors printed by the failed steps stay
                // visible above this message.
                Console.WriteLine("\nThe Datapack could not be fully created.\n\nPress any key to exit . . .");
            }
            else
            {
                // The screen is cleared only on success, when nothing but prompts is on screen.
                Console.Clear();
                Console.WriteLine("Secssefuly Created Datapack!\n\nPress any key to exit . . .");
            }
            // Waits for a key so the final message can be read before the window closes.
            Console.ReadKey();
        }
    }
}
