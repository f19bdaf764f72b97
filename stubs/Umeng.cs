// Stands in for the analytics SDK's GA class: each call is printed as "GA <call> <args>".
using UnityEngine;

namespace Umeng
{
    public static class GA
    {
        /// <summary>
        /// Each source enum has just one member here; the SDK's enums list several sources.
        /// </summary>
        public enum PaySource { AppStore }

        public enum BonusSource { Source5 }

        public static void Pay(double cash, PaySource source, double coin)
        {
            Print("Pay", cash, source, coin);
        }

        public static void Use(string item, int amount, double price)
        {
            Print("Use", item, amount, price);
        }

        public static void Bonus(double coin, BonusSource source)
        {
            Print("Bonus", coin, source);
        }

        private static void Print(string call, params object[] args)
        {
            Debug.Log("GA " + call + " " + string.Join(" ", System.Array.ConvertAll(args, a => System.Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture))));
        }
    }
}
