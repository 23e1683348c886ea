// Stand-in for the game's own web server (https://game.example): util/localtime.php answers the current Unix time,
// read from this machine's clock. Any other path has no answer.
using System;

public static class GameServer
{
    const string HOST = "https://game.example/";

    public static string Answer(string url)
    {
        if (url == HOST + "util/localtime.php") return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
        return null;
    }
}
