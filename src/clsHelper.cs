/*
 * Splits a small-unit count into whole packs, whole units and an open remainder, each taken from
 * what the previous step left.
 */
namespace MobileInventurTastaturScanner
{
    using System;

    internal class clsHelper
    {
        public static double[] KlEinhUmrechnenInGebEinhOffene(double KlEinheiten, double Inhalt, int EinhProGeb, int FaktorEinheiten, int FaktorOffene)
        {
            double[] result = new double[3];
            double packAmount = 0.0;
            double unitAmount = 0.0;
            if (EinhProGeb > 0)
            {
                result[0] = Math.Floor(KlEinheiten / FaktorEinheiten / Inhalt / EinhProGeb);
                packAmount = Math.Round(result[0] * EinhProGeb * Inhalt * FaktorEinheiten, 0);
            }
            result[1] = Math.Floor(((KlEinheiten - packAmount) / FaktorEinheiten) / Inhalt);
            unitAmount = Math.Round(result[1] * Inhalt * FaktorEinheiten, 0);
            // Example: 25 small units, content 2, 10 per pack and factors 1 give 1 pack, 2 units
            // and 1 open.
            result[2] = Math.Round(((KlEinheiten - packAmount) - unitAmount) / FaktorOffene, 3);
            return result;
        }
    }
}
