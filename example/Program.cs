// The start: builds a mission scene and runs the player loop, printing the log.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Debug.logged += Console.WriteLine;
        SceneBuilder.Battlefield();
        Host.Run(args.Length > 0 ? float.Parse(args[0]) : 60);
    }
}
