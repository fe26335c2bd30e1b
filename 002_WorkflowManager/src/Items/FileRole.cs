/*
 * Pairs a file code and role with the user assigned to it. It remembers the user given at
 * construction, so UserCodeChanged reports whether UserCode has been edited since.
 */
namespace WorkflowManager.Items
{
	public class FileRole
	{
		private string _originalUserCode;

		public string FileCode
		{
			get;
			private set;
		}
		public string Role
		{
			get;
			private set;
		}
		public string UserCode
		{
			get;
			set;
		}

		public bool UserCodeChanged
		{
			// Uses ordinal string comparison, so setting the original value back makes this false
			// again.
			get { return UserCode != _originalUserCode; }
		}

		public FileRole(string FileCode, string Role, string UserCode)
		{
			this.FileCode = FileCode;
			this.Role = Role;
			_originalUserCode = UserCode;
			this.UserCode = UserCode;
		}
	}
}
