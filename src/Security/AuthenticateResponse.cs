using System.Security.Principal;


namespace caldeLor.Security
{
	public class AuthenticateResponse
	{

		/// <summary>
		/// Values are numbered from 0 in declared order, so Success is 3. Reordering changes any
		/// stored integers.
		/// </summary>
		public enum PasswordReturn : int
		{
			IncorrectPassword,
			LockedOut,
			PasswordResetRequired,
			Success
		}

		// The AuthenticateResult is used to identify if the authentication was successful
		// or if the account is locked out.
		// If AuthenticateResult = Success then access to the User object is allowed
		public PasswordReturn AuthenticateResult;
		public myCustomPrincipal User;

	}

}
