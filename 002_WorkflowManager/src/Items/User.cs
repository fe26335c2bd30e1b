/*
 * Plain data holder pairing a user code with name and role.
 */
namespace WorkflowManager.Items {
	public class User {
		public string UserCode { get; set; }
		public string UserName { get; set; }
		public string Role { get; set; }
	}
}
