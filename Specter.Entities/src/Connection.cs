/*
 * Pairs an integer ID with a type string and tracks whether either one changed. Each setter sets
 * EntityState to Changed only when the new value differs, and both constructors reset it to
 * Unchanged after their own assignments.
 */
using System;

namespace Specter.Entities
{
    public class Connection
    {
        private EntityState _entityState;
        private int _ID;
        private string _type;

        public EntityState EntityState
        {
            get
            {
                return _entityState;
            }
            set
            {
                _entityState = value;
            }
        }

        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                // Equal values return early, so assigning the current ID again leaves EntityState
                // alone.
                if (_ID == value)
                {
                    return;
                }

                _ID = value;
                this.EntityState = EntityState.Changed;
            }
        }

        public string Type
        {
            get
            {
                return _type;
            }
            set
            {
                if (_type == value)
                {
                    return;
                }

                _type = value;
                this.EntityState = EntityState.Changed;
            }
        }

        public Connection(int id, string type)
        {
            ID = id;
            Type = type;

            // Needed because the assignments above go through the setters; e.g. new Connection(5,
            // "x") moves ID from 0 to 5 and marks Changed, which this line undoes.
            this.EntityState = EntityState.Unchanged;
        }

        public Connection()
        {
            ID = -1;
            Type = string.Empty;

            this.EntityState = EntityState.Unchanged;
        }
    }
}
