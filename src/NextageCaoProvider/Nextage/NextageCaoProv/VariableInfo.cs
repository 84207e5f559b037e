/*
 * Defines the keys for the controller's system and user variable maps: a parent object type plus a
 * name, compared without regard to letter case. Equals, GetHashCode and CompareTo all work on the
 * upper-cased name, so dictionary lookups and sorting agree on which keys are the same. The two
 * key classes follow the same rules but are distinct types, and a system key never equals a user
 * key.
 */
using System;
using System.Runtime.InteropServices;

namespace CaoProv.LanroNor.Nextage
{
    [ComVisible(false)]
    public class SystemVariableInfo : IComparable<SystemVariableInfo>
    {
        private string _name;
        private ParentObjectType _parentObject;
        public SystemVariableInfo(ParentObjectType parent, string name)
        {
            this._parentObject = parent;
            this._name = name;
        }

        public ParentObjectType ParentObject { get { return this._parentObject; } }
        public string Name { get { return this._name; } }

        /// <summary>
        /// Equal only to another SystemVariableInfo with the same parent and the same name after
        /// ToUpper; null or an object of another type gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            SystemVariableInfo svi = obj as SystemVariableInfo;
            if (svi == null)
            {
                return false;
            }
            return this.ParentObject == svi.ParentObject &&
                this.Name.ToUpper() == svi.Name.ToUpper();
        }

        /// <summary>
        /// Hashes a string such as "Controller\t@VERSION", built from the enum name and the
        /// upper-cased name. Keys that are equal under Equals therefore also hash equally, as
        /// Dictionary requires.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("{0}\t{1}", this.ParentObject, this.Name.ToUpper()).GetHashCode();
        }

        /// <summary>
        /// Orders first by the enum's numeric value, from Controller (0) up to File (4), then by
        /// the upper-cased name.
        /// </summary>
        public int CompareTo(SystemVariableInfo other)
        {
            int compareResult = this.ParentObject.CompareTo(other.ParentObject);
            if (compareResult == 0)
            {
                compareResult = this.Name.ToUpper().CompareTo(other.Name.ToUpper());
            }
            return compareResult;
        }
    }
    /// <summary>
    /// Values start at 0 and increase in declaration order, and CompareTo depends on that order.
    /// </summary>
    [ComVisible(false)]
    public enum ParentObjectType
    {
        Controller = 0,
        Task,
        Robot,
        Extension,
        File,
    }

    /// <summary>
    /// Follows the same rules as SystemVariableInfo but is a separate type, used as the key of the
    /// user variable map.
    /// </summary>
    [ComVisible(false)]
    public class UserVariableInfo : IComparable<UserVariableInfo>
    {
        private string _name;
        private ParentObjectType _parentObject;
        public UserVariableInfo(ParentObjectType parent, string name)
        {
            this._parentObject = parent;
            this._name = name;
        }

        public ParentObjectType ParentObject { get { return this._parentObject; } }
        public string Name { get { return this._name; } }

        public override bool Equals(object obj)
        {
            UserVariableInfo uvi = obj as UserVariableInfo;
            if (uvi == null)
            {
                return false;
            }
            return this.ParentObject == uvi.ParentObject &&
                this.Name.ToUpper() == uvi.Name.ToUpper();
        }

        public override int GetHashCode()
        {
            return string.Format("{0}\t{1}", this.ParentObject, this.Name.ToUpper()).GetHashCode();
        }

        public int CompareTo(UserVariableInfo other)
        {
            int compareResult = this.ParentObject.CompareTo(other.ParentObject);
            if (compareResult == 0)
            {
                compareResult = this.Name.ToUpper().CompareTo(other.Name.ToUpper());
            }
            return compareResult;
        }
    }
}
