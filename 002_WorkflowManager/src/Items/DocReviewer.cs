/*
 * Says who reviews a document: no one, the file owner, the file manager, or a named role. The two
 * properties keep each other consistent: a role is kept only while the type is SpecificRole, and
 * setting a role switches the type to SpecificRole.
 */
using System;

namespace WorkflowManager.Items
{
    public class DocReviewer
    {
        public enum ReviewerType
        {
            None,
            FileOwner,
            FileManager,
            SpecificRole
        }

        public ReviewerType Type
        {
            get { return _type; }
            set
            {
                if (_type != value)
                {
                    _type = value;
                    // Moving to any type other than SpecificRole clears the role, so Role is empty
                    // for all other types.
                    if (_type != ReviewerType.SpecificRole)
                        _role = "";
                }
            }
        }

        public string Role
        {
            get { return _role; }
            set
            {
                if (_role != value)
                {
                    // Any change of role, even to empty or null, forces SpecificRole; null is
                    // stored as "".
                    _type = ReviewerType.SpecificRole;
                    _role = value ?? "";
                }
            }
        }

        private ReviewerType _type;
        private string _role = "";

        public static DocReviewer NONE = new DocReviewer { Type = ReviewerType.None };
    }
}
