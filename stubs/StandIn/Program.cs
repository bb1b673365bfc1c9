// Stand-in for the two programs the launcher starts, the server "Сервер системы Мастер.exe" and
// the client "APM MACTEP.exe", which are not part of this project. It is neither a server nor a
// client: copied under either name, it prints its own file name and the folder it runs in, and
// writes the same into started.txt in that folder.
namespace StandIn
{
    internal class Program
    {
        private static void Main()
        {
            var text = System.IO.Path.GetFileName(typeof(Program).Assembly.Location) + System.Environment.NewLine
                + System.Environment.CurrentDirectory;
            System.Console.WriteLine(text);
            System.IO.File.WriteAllText("started.txt", text);
        }
    }
}
