// The start: does the engine's part for the game. It loads the game data through Main, as the game's
// first scene does, and prints the player's state.
using System;
using System.Globalization;
using GameDataEditor;

public static class Program
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        global::Main main = global::Main.Sington();
        GDEUserDataData user = main.GetUserData();
        Console.WriteLine("money: " + user.money);
        Console.WriteLine("vehicles: " + user.nowCar + ", " + user.nowLoader + ", " + user.nowDump);
        Console.WriteLine("scene: " + user.nowScene);
        GDELevelDataData level = main.GetNowLevelData(user.nowlevel);
        Console.WriteLine("level " + user.nowlevel + ": time " + level.Time + " s, stars at " + level.g3st + " / " + level.g2st + " / " + level.g1st + " s left");
    }
}
