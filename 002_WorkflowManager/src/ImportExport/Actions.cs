/*
 * Records, for each original role, file status or time code found in an export, whether the import
 * brings it in and under which new name. ImportConverter looks these records up by the original
 * value. Each struct's Equals compares only the original value. Two actions for the same role,
 * status or code are therefore equal whatever their target names or Include flags.
 */
namespace WorkflowManager.ImportExport
{
    public struct RoleAction
    {
        public string OrigRole;
        /// <summary>
        /// When false, ImportConverter drops the role. An owner with that role becomes the file
        /// owner instead.
        /// </summary>
        public bool Include;
        public string NewRole;

        public RoleAction(string origRole, bool include, string newRole)
        {
            this.OrigRole = origRole;
            this.Include = include;
            this.NewRole = newRole;
        }

        /// <summary>
        /// Equality is decided by OrigRole alone. Any other object type falls back to
        /// ValueType.Equals, which is false for a different type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj.GetType() == typeof(RoleAction))
            {
                return ((RoleAction)obj).OrigRole.Equals(this.OrigRole);
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Both OrigRole and NewRole must be non-null here, because GetHashCode is called on
            // each of them.
            return this.OrigRole.GetHashCode() | this.NewRole.GetHashCode();
        }
    }

    public struct StatusAction
    {
        public string OrigStatus;
        /// <summary>
        /// When false, ImportConverter imports the item with no file status at all.
        /// </summary>
        public bool Include;
        public string NewStatus;

        public StatusAction(string origStatus, bool include, string newStatus)
        {
            this.OrigStatus = origStatus;
            this.Include = include;
            this.NewStatus = newStatus;
        }

        public override bool Equals(object obj)
        {
            if (obj.GetType() == typeof(StatusAction))
            {
                return ((StatusAction)obj).OrigStatus.Equals(this.OrigStatus);
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            // Both OrigStatus and NewStatus must be non-null, because GetHashCode is called on
            // each of them.
            return this.OrigStatus.GetHashCode() | this.NewStatus.GetHashCode();
        }
    }

    public struct TimeAction
    {
        public string OrigCode;
        public string Description;
        public bool FixedCost;
        public bool Include;
        public string NewCode;

        public TimeAction(string origCode, string description, bool fixedCost, bool include, string newCode)
        {
            this.OrigCode = origCode;
            this.Description = description;
            this.FixedCost = fixedCost;
            this.Include = include;
            this.NewCode = newCode;
        }

        public override bool Equals(object obj)
        {
            if (obj.GetType() == typeof(TimeAction))
            {
                return ((TimeAction)obj).OrigCode.Equals(this.OrigCode);
            }
            else
            {
                return base.Equals(obj);
            }
        }

        public override int GetHashCode()
        {
            return this.OrigCode.GetHashCode() | this.NewCode.GetHashCode();
        }
    }
}
