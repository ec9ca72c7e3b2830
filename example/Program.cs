// Starts the game: builds the scene, then runs one typed command a line until quit or the end of
// the input.
Console.WriteLine("Commands: " + Kitchen.Commands);
Kitchen.Build();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (!Kitchen.Run(line))
        return;
}
UnityEngine.Application.Quit();
