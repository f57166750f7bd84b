/*
 * Picks which ad network to show from a set of percentage weights, and can move weight away from
 * networks that drop out. The constructor fixes nine weights. GetRandomAdvertiser rolls a whole
 * number from 0 to 99 and walks cumulative sums of the weights in a fixed order.
 * CulculatePresenetByRemaining rewrites the weights in place so that the share of networks missing
 * from a given list goes to the listed ones, in proportion to their current weights. Because the
 * fields are mutated, every later roll uses the new weights.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsRate
{
    /// <summary>
    /// Networks that can be chosen; GetRandomAdvertiser does not test them in this declaration
    /// order.
    /// </summary>
    public enum Advertisers
    {
        Admob,
        Chartboost,
        Applovin,
        SuperSonic,
        Vungle,
        AdColony,
        UnityAds,
        OtherGames,
        DirectAds
    }
    /// <summary>
    /// Per-network weights, read as percentage points of a 0 to 99 roll. They are floats so that
    /// redistribution can leave fractional shares such as 66.67.
    /// </summary>
    private float admobRate;
    private float applovinRate;
    private float chartboostRate;
    private float unityadsRate;
    private float adcolonyRate;
    private float vungleRate;
    private float supersonicRate;
    private float otherGamesRate;
    private float directAdsRate;

    /// <summary>
    /// Copies whole-number weights into the float fields without checking the total.
    /// GetRandomAdvertiser treats them as consecutive slices of 0 to 99, so any slice past 100 is
    /// never reached.
    /// </summary>
    public AdsRate(int admobRate, int applovinRate, int chartboostRate, int unityadsRate, int adcolonyRate, int vungleRate, int supersonicRate, int otherGamesRate, int directAdsRate)
    {
        this.admobRate = admobRate;
        this.applovinRate = applovinRate;
        this.chartboostRate = chartboostRate;
        this.unityadsRate = unityadsRate;
        this.adcolonyRate = adcolonyRate;
        this.vungleRate = vungleRate;
        this.supersonicRate = supersonicRate;
        this.otherGamesRate = otherGamesRate;
        this.directAdsRate = directAdsRate;
    }

    /// <summary>
    /// Returns the network whose cumulative slice contains the roll, testing Admob, Applovin,
    /// Chartboost, UnityAds, AdColony, Vungle, SuperSonic and OtherGames in that order. Example:
    /// Admob 50, Applovin 30, DirectAds 20 and the rest 0 give rolls 0 to 49 for Admob, 50 to 79
    /// for Applovin and 80 to 99 for DirectAds.
    /// </summary>
    public Advertisers GetRandomAdvertiser()
    {
        // The integer overload of Random.Range excludes the upper bound, so the roll is 0 to 99.
        int result = UnityEngine.Random.Range(0, 100);
        // A zero weight makes its test repeat the previous sum, so that network is never picked.
        // Any roll at or above the sum of the first eight weights falls to DirectAds, whatever
        // directAdsRate holds.
        if (result < admobRate) return Advertisers.Admob;
        else if (result < admobRate + applovinRate) return Advertisers.Applovin;
        else if (result < admobRate + applovinRate + chartboostRate) return Advertisers.Chartboost;
        else if (result < admobRate + applovinRate + chartboostRate + unityadsRate) return Advertisers.UnityAds;
        else if (result < admobRate + applovinRate + chartboostRate + unityadsRate + adcolonyRate) return Advertisers.AdColony;
        else if (result < admobRate + applovinRate + chartboostRate + unityadsRate + adcolonyRate + vungleRate) return Advertisers.Vungle;
        else if (result < admobRate + applovinRate + chartboostRate + unityadsRate + adcolonyRate + vungleRate + supersonicRate) return Advertisers.SuperSonic;
        else if (result < admobRate + applovinRate + chartboostRate + unityadsRate + adcolonyRate + vungleRate + supersonicRate + otherGamesRate) return Advertisers.OtherGames;
        else return Advertisers.DirectAds;

    }
    /// <summary>
    /// Zeros the weight of every network not in remaining and adds it to the listed networks pro
    /// rata. Example: Admob 40, Applovin 40 and Chartboost 20 with remaining {Admob, Chartboost}
    /// give availableRate 60 and difference 40. Admob becomes 40 + 40/60·40 ≈ 66.67, Chartboost
    /// becomes 20 + 20/60·40 ≈ 33.33 and Applovin becomes 0, so the total stays 100.
    /// </summary>
    public void CulculatePresenetByRemaining(List<Advertisers> remaining)
    {
        // Both passes walk this fixed order. Each network's update reads only its own weight and
        // the first-pass totals, so the order does not change the result.
        List<Advertisers> appearence = new List<Advertisers>
        { Advertisers.Admob, Advertisers.Chartboost, Advertisers.Applovin, Advertisers.SuperSonic, Advertisers.Vungle,
            Advertisers.AdColony, Advertisers.UnityAds, Advertisers.OtherGames, Advertisers.DirectAds};
        // availableRate sums the weights of listed networks and difference sums the weights of
        // unlisted ones. Networks with weight 0 add to neither.
        float availableRate = 0;
        float difference = 0;
        foreach (Advertisers item in appearence)
        {
            switch (item)
            {
                case Advertisers.Admob:
                    {
                        // Inside a switch within a foreach, continue moves on to the next network.
                        // Every case in both passes uses the same pattern to skip zero weights.
                        if (admobRate == 0) continue;
                        if (remaining.Contains(Advertisers.Admob))
                        {
                            availableRate += admobRate;
                        }
                        else difference += admobRate;
                        break;
                    }
                case Advertisers.Chartboost:
                    {
                        if (chartboostRate == 0) continue;
                        if (remaining.Contains(Advertisers.Chartboost))
                        {
                            availableRate += chartboostRate;
                        }
                        else difference += chartboostRate;
                        break;
                    }
                case Advertisers.Applovin:
                    {
                        if (applovinRate == 0) continue;
                        if (remaining.Contains(Advertisers.Applovin))
                        {
                            availableRate += applovinRate;
                        }
                        else difference += applovinRate;
                        break;
                    }
                case Advertisers.SuperSonic:
                    {
                        if (supersonicRate == 0) continue;
                        if (remaining.Contains(Advertisers.SuperSonic))
                        {
                            availableRate += supersonicRate;
                        }
                        else difference += supersonicRate;
                        break;
                    }
                case Advertisers.Vungle:
                    {
                        if (vungleRate == 0) continue;
                        if (remaining.Contains(Advertisers.Vungle))
                        {
                            availableRate += vungleRate;
                        }
                        else difference += vungleRate;
                        break;
                    }
                case Advertisers.AdColony:
                    {
                        if (adcolonyRate == 0) continue;
                        if (remaining.Contains(Advertisers.AdColony))
                        {
                            availableRate += adcolonyRate;
                        }
                        else difference += adcolonyRate;
                        break;
                    }
                case Advertisers.UnityAds:
                    {
                        if (unityadsRate == 0) continue;
                        if (remaining.Contains(Advertisers.UnityAds))
                        {
                            availableRate += unityadsRate;
                        }
                        else difference += unityadsRate;
                        break;
                    }
                case Advertisers.OtherGames:
                    {
                        if (otherGamesRate == 0) continue;
                        if (remaining.Contains(Advertisers.OtherGames))
                        {
                            availableRate += otherGamesRate;
                        }
                        else difference += otherGamesRate;
                        break;
                    }
                case Advertisers.DirectAds:
                    {
                        if (directAdsRate == 0) continue;
                        if (remaining.Contains(Advertisers.DirectAds))
                        {
                            availableRate += directAdsRate;
                        }
                        else difference += directAdsRate;
                        break;
                    }
            }
           
        }
        // Every network with a nonzero weight is listed, so there is nothing to hand over and the
        // weights stay as they were.
        if (difference == 0) return;
        // In the second pass, listed networks grow by their share of difference and unlisted ones
        // drop to zero. If no nonzero network is listed, availableRate is 0 but the division is
        // never reached: all weights become 0 and every later roll returns DirectAds.
        foreach (Advertisers item in appearence)
        {
            switch (item)
            {
                case Advertisers.Admob:
                    {
                        if (admobRate == 0) continue;
                        if (remaining.Contains(Advertisers.Admob))
                        {
                            // The share divides by the first-pass availableRate rather than by
                            // already updated weights, so the new weights sum to the old total.
                            admobRate += (admobRate / availableRate) * difference;
                            
                        }
                        else admobRate = 0;
                        break;
                    }
                case Advertisers.Chartboost:
                    {
                        if (chartboostRate == 0) continue;
                        if (remaining.Contains(Advertisers.Chartboost))
                        {
                            chartboostRate += (chartboostRate / availableRate) * difference;
                        }
                        else chartboostRate = 0;
                        break;
                    }
                case Advertisers.Applovin:
                    {
                        if (applovinRate == 0) continue;
                        if (remaining.Contains(Advertisers.Applovin))
                        {
                            applovinRate += (applovinRate / availableRate) * difference;
                        }
                        else applovinRate = 0;
                        break;
                    }
                case Advertisers.SuperSonic:
                    {
                        if (supersonicRate == 0) continue;
                        if (remaining.Contains(Advertisers.SuperSonic))
                        {
                            supersonicRate += (supersonicRate / availableRate) * difference;
                        }
                        else supersonicRate = 0;
                        break;
                    }
                case Advertisers.Vungle:
                    {
                        if (vungleRate == 0) continue;
                        if (remaining.Contains(Advertisers.Vungle))
                        {
                            vungleRate += (vungleRate / availableRate) * difference;
                        }
                        else vungleRate = 0;
                        break;
                    }
                case Advertisers.AdColony:
                    {
                        if (adcolonyRate == 0) continue;
                        if (remaining.Contains(Advertisers.AdColony))
                        {
                            adcolonyRate += (adcolonyRate / availableRate) * difference;
                        }
                        else adcolonyRate = 0;
                        break;
                    }
                case Advertisers.UnityAds:
                    {
                        if (unityadsRate == 0) continue;
                        if (remaining.Contains(Advertisers.UnityAds))
                        {
                            unityadsRate += (unityadsRate / availableRate) * difference;
                        }
                        else unityadsRate = 0;
                        break;
                    }
                case Advertisers.OtherGames:
                    {
                        if (otherGamesRate == 0) continue;
                        if (remaining.Contains(Advertisers.OtherGames))
                        {
                            otherGamesRate += (otherGamesRate / availableRate) * difference;
                        }
                        else otherGamesRate = 0;
                        break;
                    }
                case Advertisers.DirectAds:
                    {
                        if (directAdsRate == 0) continue;
                        if (remaining.Contains(Advertisers.DirectAds))
                        {
                            directAdsRate += (directAdsRate / availableRate) * difference;
                        }
                        else directAdsRate = 0;
                        break;
                    }
            }
        }
    }
}
