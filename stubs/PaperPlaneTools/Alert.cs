// Stands in for PaperPlaneTools' Alert (Rate Box plugin): a title and a positive and a negative button, each with a label
// and the action it runs.
using System;

namespace PaperPlaneTools
{
    public class Alert
    {
        internal string Title { get; }
        internal string PositiveLabel { get; private set; }
        internal Action PositiveAction { get; private set; }
        internal string NegativeLabel { get; private set; }
        internal Action NegativeAction { get; private set; }

        public Alert(string title)
        {
            Title = title;
        }

        public Alert SetPositiveButton(string label, Action action)
        {
            PositiveLabel = label;
            PositiveAction = action;
            return this;
        }

        public Alert SetNegativeButton(string label, Action action)
        {
            NegativeLabel = label;
            NegativeAction = action;
            return this;
        }
    }
}
