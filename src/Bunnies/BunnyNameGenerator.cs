/*
 * Hands out a random pet name from a fixed list, with every entry equally likely; repeats are
 * possible across calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Bunnies
{
    public static class BunnyNameGenerator
    {
        private static readonly List<string> Names = new List<string>()
        {
            "Bun",
            "Cupcake",
            "Marty",
            "Eli",
            "Baby",
            "Boo",
            "Meanie",
            "Fluffy",
            "Thumper",
            "Bella",
            "Cinnabun",
            "Lilly",
            "Snowball",
            "Paprika",
            "Peach",
            "Pixel",
            "June",
            "Big Foot",
            "Cuddles",
            "Cookie",
            "Spoop",
            "Pickle",
            "Herbie",
            "Polka",
            "Cotton",
            "Pearl",
            "Daisy",
            "Pepper",
            "Merlin",
            "Carbon",
            "Jim",
            "Clover",
            "Trickster",
            "Rose",
            "Ruby",
            "Neo",
            "Ryuko",
            "Mel",
            "Bonbon",
            "Fairy",
            "Mirai",
            "Tekki",
            "Callie",
            "Charlie",
            "Happy",
            "Diva",
            "Zombie",
            "Snuggles"
        };

        public static string GetRandomName()
        {
            // The int overload of Random.Range excludes its maximum, so the index runs from 0 to
            // Count - 1.
            return Names[UnityEngine.Random.Range(0, Names.Count)];
        }
    }
}
