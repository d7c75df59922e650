/*
 * Checks the contacts console program end to end by starting its built DLL as a child process,
 * feeding menu choices through standard input and asserting on everything it prints. Each test
 * gets its own temporary working folder. The last test also edits the saved data between runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace MenuDrivenContactsApp.Tests
{
    public class ContactsTests
    {
        private const string DataFile = @"D:\test\.NET\ContactDet.txt";

        /* Runs the program in the given folder, types the input and returns what it printed */
        private static string Run(string folder, string input)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "MenuDrivenContactsApp.dll"))
            {
                WorkingDirectory = folder,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process program = Process.Start(start))
            {
                // The appended exit ends the menu loop. Closing the input afterwards means any
                // further read gets end of input rather than waiting forever.
                program.StandardInput.Write(input + "exit\n\n");
                program.StandardInput.Close();
                // Reading starts before waiting for exit, so a full output pipe cannot stall the
                // child while the test blocks.
                var output = program.StandardOutput.ReadToEndAsync();
                Assert.True(program.WaitForExit(60000), "the program did not stop at exit");
                return output.Result;
            }
        }

        [Fact]
        public void CreatedContactsAreShown()
        {
            // The 30-digit number is accepted, so there is no length cap. Eve's hyphenated number
            // is refused, so she is never listed.
            string output = Run(Directory.CreateTempSubdirectory().FullName, "1\nAda\n123456789012345678901234567890\n3\n1\nEve\n555-0100\n1\nBob\n42\n2\n");

            Assert.Contains("Name: Ada", output);
            Assert.Contains("Phone No: 123456789012345678901234567890", output);
            Assert.Contains("Name: Bob", output);
            Assert.Contains("Phone No: 42", output);
            Assert.Contains("Invalid phone number", output);
            Assert.DoesNotContain("Name: Eve", output);
        }

        [Fact]
        public void ContactsAreKeptBetweenRuns()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Run(folder, "1\nAda\n1\n1\nBob\n2\n");

            // Ada and Bob were added only in the first run, so listing them here shows they were
            // saved and reloaded.
            string output = Run(folder, "1\nCy\n3\n2\n");

            Assert.Contains("Name: Ada", output);
            Assert.Contains("Name: Bob", output);
            Assert.Contains("Name: Cy", output);
        }

        [Fact]
        public void FileWithAnotherTypeIsRefused()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            Run(folder, "1\nAda\n1\n");
            string file = Path.Combine(folder, DataFile);
            string data = Encoding.Latin1.GetString(File.ReadAllBytes(file));
            // Latin1 maps every byte to exactly one character and back. The replacement also keeps
            // the same length, so only that type name changes.
            File.WriteAllBytes(file, Encoding.Latin1.GetBytes(data.Replace("Model.Person", "Model.Xerson")));

            string output = Run(folder, "2\n");

            Assert.Contains("Exception: Unexpected type", output);
            Assert.DoesNotContain("Name: Ada", output);
            // The listing fails without stopping the program, which returns to its menu prompt.
            Assert.EndsWith("Please enter your choice: ", output);
        }
    }
}
