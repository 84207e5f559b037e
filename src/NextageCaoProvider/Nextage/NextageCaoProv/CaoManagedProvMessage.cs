/*
 * Holds one message record: number, value, timestamp, description, source and destination are
 * fixed at construction and only read back through the overridden properties. The shorter
 * constructors chain into the six-argument one and fill the missing parts with the current local
 * time and empty strings. The class is registered for COM under its own Guid and exposes no
 * generated class interface.
 */
using System;
using System.Runtime.InteropServices;
using ORiN2.ManagedCaoProvBase;

namespace CaoProv.LanroNor.Nextage
{
    [Serializable, ComVisible(true), Guid("68ad2630-0d37-4522-bf53-ad913b51ee38"), ClassInterface(ClassInterfaceType.None)]
    public class CaoManagedProvMessage : CaoManagedProvMessageBase
    {
        private int _number;
        private object _value;
        private DateTime _datetime;
        private string _description;
        private string _source;
        private string _destination;

        /// <summary>
        /// DateTime.Now is read when this constructor runs, so the timestamp records when the
        /// message object was created.
        /// </summary>
        public CaoManagedProvMessage(int number, object value)
            : this(number, value, System.DateTime.Now, string.Empty, string.Empty, string.Empty)
        { }
        public CaoManagedProvMessage(int number, object value, DateTime datetime)
            : this(number, value, datetime, string.Empty, string.Empty, string.Empty)
        { }
        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description)
            : this(number, value, datetime, description, string.Empty, string.Empty)
        { }
        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description, string source)
            : this(number, value, datetime, description, source, string.Empty)
        { }
        /// <summary>
        /// All other constructors end here, so this is the single place where the fields are
        /// assigned.
        /// </summary>
        public CaoManagedProvMessage(int number, object value, DateTime datetime, string description, string source, string destination)
        {
            this._number = number;
            this._value = value;
            this._datetime = datetime;
            this._description = description;
            this._source = source;
            this._destination = destination;
        }

        protected override void DisposeManagedObjects()
        {
        }

        protected override void DisposeUnmanagedObjects()
        {
        }

        /// <summary>
        /// Clear changes nothing; every field keeps the value set in the constructor.
        /// </summary>
        public override void Clear()
        {
        }

        public override void Reply(object vntData)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        /// <summary>
        /// Returns the stored DateTime boxed as object, which is the type the base property
        /// declares.
        /// </summary>
        public override object DateTime
        {
            get { return this._datetime; }
        }

        public override string Description
        {
            get { return this._description; }
        }

        public override string Destination
        {
            get { return this._destination; }
        }

        public override int Number
        {
            get { return this._number; }
        }

        public override string Source
        {
            get { return this._source; }
        }

        public override object Value
        {
            get { return this._value; }
        }
    }
}
