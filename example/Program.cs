// Starts the game: builds the scene, then runs one typed command a line until quit or the end of
// the input.
Console.WriteLine("Commands: click NAME, key NAME, wait SECONDS, type TEXT, press NAME, look [NAME], render, quit");
Kitchen.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (!Kitchen.Run(line))
        return;
}
UnityEngine.Application.Quit();
