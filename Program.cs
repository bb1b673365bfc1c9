/*
 * For each subfolder of the application's base directory, launches one executable found there and
 * prints its path to the console. A noserverhere.txt marker in a folder switches which executable
 * is chosen.
 */
namespace АРМ_Мастер
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var directories = System.IO.Directory.EnumerateDirectories(System.AppDomain.CurrentDomain.BaseDirectory);
            foreach (var directory in directories)
            {
                var fileName = directory + @"\Сервер системы Мастер.exe";
                // When the marker file is present, it replaces the default executable name for
                // this folder only.
                if (System.IO.File.Exists(directory + @"\noserverhere.txt"))
                {
                    fileName = directory + @"\APM MACTEP.exe";
                }
                StartProcess(directory, fileName);
            }
        }
        

        private static void StartProcess(string folder, string filename)
        {
            // Folders without the chosen executable are skipped silently. The working directory is
            // set to the folder so the launched program resolves relative paths there.
            if (System.IO.File.Exists(filename))
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo()
                {
                    WorkingDirectory = folder,
                    FileName = filename
                });
                System.Console.WriteLine(@"Запуск:");
                System.Console.WriteLine(filename);
            }
        }


    }
}
