using System;

namespace WorkflowManager.Items {
	/// <summary>
	/// Type and Role are kept in step: setting a role implies SpecificRole, and switching to any
	/// other type clears the role.
	/// </summary>
	public class TaskOwner {
		public enum OwnerType { CurrentUser, FileOwner, FileManager, SpecificRole }
		
		private OwnerType _type;
		private string _role;

		public OwnerType Type {
			get { return _type; }
			set {
				if (_type != value) {
					_type = value;
					if (_type != OwnerType.SpecificRole)
						_role = "";
				}
			}
		}
		public string Role { 
			get { return _role; } 
			set {
				if (_role != value) {
					_type = OwnerType.SpecificRole;
					// A null role is stored as "".
					_role = value == null ? "" : value;
				}
			} 
		}

		// construct generic type, NOT role type
		public TaskOwner(OwnerType Type) {
			this.Type = Type;
			if (Type == OwnerType.SpecificRole)
				_role = "";
		}

		// construct SpecificRole owner
		public TaskOwner(string Role) {
			_type = OwnerType.SpecificRole;
			_role = Role;
		}

		// get the role this owner is associated with, could be TaskRole, ProfRoles, or any other role. pass FileCode to get FileRole
		public string GetFileRole(string FileCode) {
			// Owners that are not roles have no file role and return null.
			if (Type != OwnerType.SpecificRole)
				return null;
			else
				return SQLClient.GetFileRole(FileCode, Role);
		}

		public override string ToString() {
			switch (_type) {
				case OwnerType.CurrentUser: return "Current User";
				case OwnerType.FileOwner: return "File Owner";
				case OwnerType.FileManager: return "File Manager";
				case OwnerType.SpecificRole: return "\"" + _role + "\" Role";
				// Reached only for values outside the enum, such as a cast integer.
				default: throw new ArgumentException("Invalid owner type");
			}
		}
	}
}
