// Stand-in for the phone SDK the game is built with (billing, video ads, the "more games" link) and
// for the analytics service: none can be had here. Billing answers unpaid, always (only a test may
// set it to paid); an ad shows nothing and reports itself watched on the next frame; the more-games
// link and analytics record and log what they were handed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PhoneSdk
{
    public static class Billing
    {
        internal static bool paid;

        public static void Pay(int id, Action<bool> result)
        {
            Console.WriteLine("billing: item " + id + (paid ? " paid" : " not paid"));
            result(paid);
        }
    }

    public static class Ads
    {
        static readonly List<(int frame, Action watched)> showing = new List<(int, Action)>();

        static Ads() { StandIn.Tick += Report; }

        public static void Show(Action watched)
        {
            Console.WriteLine("ads: video shown");
            showing.Add((StandIn.FrameCount, watched));
        }

        static void Report()
        {
            foreach (var ad in showing.ToArray())
            {
                if (ad.frame >= StandIn.FrameCount) continue;
                showing.Remove(ad);
                Console.WriteLine("ads: video watched");
                ad.watched();
            }
        }
    }

    public static class MoreGames
    {
        public static int Opened { get; private set; }

        public static void Open()
        {
            Opened++;
            Console.WriteLine("more games: link opened");
        }
    }

    public static class Analytics
    {
        public static void OnEvent(int id)
        {
            Console.WriteLine("analytics: event " + id);
        }
    }
}
