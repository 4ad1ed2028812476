using System;

namespace ReadOnlyGameConfiguration
{
    /// <summary>
    /// Inspector label for a serialized field; it has no effect at run time.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LabelAttribute : Attribute
    {
    }
}
