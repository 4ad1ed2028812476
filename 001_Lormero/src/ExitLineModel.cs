/*
 * Exit line over a plain LinePath whose head is the entrance and whose tail is the exit; it gives
 * guests the point arrays to walk toward either end.
 */
using UnityEngine;

public class ExitLineModel : BaseLineModel
{
    public override Vector3 EntrancePosition => linePath.HeadPosition;
    public override Vector3 ExitPosition => linePath.TailPosition;

    public ExitLineModel() : base(new LinePath())
    {
    }

    public Vector3[] GetPathToTail()
    {
        return linePath.GetPathToTail();
    }

    public Vector3[] GetPathToHead()
    {
        return linePath.GetPathToHead();
    }
}
