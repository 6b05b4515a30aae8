/*
 * Holds one entry of a checkable filter list. Its name and All flag are fixed at construction,
 * while its checked and visible flags can change afterwards.
 */
using System;

namespace Lorritor.Applications.TelveDex
{
    /// <summary>
    /// One value of an application name, file or function filter list, or the list's "All" item.
    /// </summary>
    public class LogFilterItem
    {
        private string name = "";
        private bool all = false;
        private bool checkedItem = false;
        private bool visible = false;

        public LogFilterItem(string name, bool all, bool checkedItem, bool visible)
        {
            this.name = name;
            this.all = all;
            this.checkedItem = checkedItem;
            this.visible = visible;
        }

        public string Name
        {
            get { return name; }
        }

        public bool All
        {
            get { return all; }
        }

        public bool CheckedItem
        {
            get { return checkedItem; }
            set { checkedItem = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>
        /// Returns the bare name, so a list control that shows items through ToString displays it
        /// exactly as given.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }
}
