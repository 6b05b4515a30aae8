/*
 * Pairs a display name with a System.Type; ToString returns the name, so a null name makes
 * ToString throw.
 */
using System;

namespace Lorritor.CoreServices.ElroZo.Tapi.StationProgramming
{
    public class ProgrammingComponentType
    {
        private string name = "";
        private Type componentType = null;

        public ProgrammingComponentType(string name, Type componentType)
        {
            this.name = name;
            this.componentType = componentType;
        }

        public override string ToString()
        {
            return name.ToString();
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Type ComponentType
        {
            get { return componentType; }
            set { componentType = value; }
        }

    }
}
