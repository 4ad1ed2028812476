/*
 * Pairs each UI interest point with its centered counterpart and recognizes centered points.
 * Camera code uses this to choose between placing a point under the upper screen area and moving
 * the rig directly onto it.
 */
using System;

public static class InterestPointExtensions
{
    /// <summary>
    /// Only the seven UI values map; centered values and any other value throw ArgumentException,
    /// so applying it twice fails.
    /// </summary>
    public static InterestPoint ToCentered(this InterestPoint ip)
    {
        switch(ip)
        {
            case InterestPoint.ManagementCenterUI:
                return InterestPoint.ManagementCenterCentered;
            case InterestPoint.EntranceUI:
                return InterestPoint.EntranceCentered;
            case InterestPoint.Workstation1UI:
                return InterestPoint.Workstation1Centered;
            case InterestPoint.Workstation2UI:
                return InterestPoint.Workstation2Centered;
            case InterestPoint.Workstation3UI:
                return InterestPoint.Workstation3Centered;
            case InterestPoint.Workstation4UI:
                return InterestPoint.Workstation4Centered;
            case InterestPoint.Workstation5UI:
                return InterestPoint.Workstation5Centered;
            default:
                throw new ArgumentException("Invalid InterestPoint");
        }
    }

    public static bool IsCentered(this InterestPoint ip)
    {
        // True for exactly the seven values that ToCentered can return.
        switch (ip)
        {
            case InterestPoint.ManagementCenterCentered:
            case InterestPoint.EntranceCentered:
            case InterestPoint.Workstation1Centered:
            case InterestPoint.Workstation2Centered:
            case InterestPoint.Workstation3Centered:
            case InterestPoint.Workstation4Centered:
            case InterestPoint.Workstation5Centered:
                return true;

            default:
                return false;
        }
    }
}
