using System;
using System.Security.Principal;

namespace caldeLor.Security {


  // We need an object to store a role along with it's modification rights
  public class RoleInformation {
    /// <summary>
    /// A role given without a level keeps this default of full modify rights.
    /// </summary>
    public string Role;
    public RoleLevel AccessLevel;
    public RoleInformation() {
      Role = null;
      AccessLevel = RoleLevel.UnlimitedModify;
    }
  }

  /// <summary>
  /// IsAuthenticated starts false and AuthenticationType starts null. The constructor sets neither,
  /// so the caller must.
  /// </summary>
  public class cIdentity : IIdentity {

    private string _Name;
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }

    public bool IsAuthenticated {
      get { return _IsAuthenticated; }
      set { _IsAuthenticated = value; }
    }
    
    private string _AuthenticationType;
    public string AuthenticationType {
      get { return _AuthenticationType; }
      set { _AuthenticationType = value; }
    }

    private string _Employer;
    public string Employer {
      get { return _Employer; }
      set { _Employer = value; }
    }

    private bool _IsAuthenticated = false;

    public cIdentity(string name, string employer) {
      _Name = name;
      _Employer = employer;
    }

  }

  public class CustomPrincipal : IPrincipal {


    #region " Member Variables "

    private IIdentity _identity;

    private string _Admin;
    private bool _AdminFullAccess = false;

    private RoleInformation[] _roles;

    private string _Employer;

    #endregion


    #region " Properties "

    public IIdentity Identity {
      get { return _identity; }
    }

    /// <summary>
    /// Name of the Administrative role. This gets full access to the application
    /// </summary>
    public string Admin {
      get { return _Admin; }
      set { _Admin = value; }
    }

    /// <summary>
    /// if the administrator should have total access to all areas of the application.
    /// Note that Admin must be set to the name of the Administrator Role
    /// </summary>
    public bool AdminFullAccess {
      get { return _AdminFullAccess; }
      set {
        // Can't set to true if Admin isn't pointing to any role
        if (value == true) {
          if (_Admin != null) {
            _AdminFullAccess = value;
          }
        } else {
          _AdminFullAccess = value;
        }
      }
    }



    /// <summary>
    /// Array of roles user is in
    /// </summary>
    public RoleInformation[] Roles {
      get { return _roles; }
      set { _roles = value; }
    }

    public string Employer {
      get { return _Employer; }
      set { _Employer = value; }
    }

    #endregion



    /// <summary>
    /// creates a custom security principal object
    /// </summary>
    /// <param name="identity"> required identity for principal</param>
    /// <param name="roles"> roles that the user belongs to</param>
    public CustomPrincipal(cIdentity identity, string[] roles) {
      _identity = identity;
      // identity must not be null. Employer is copied once, so later changes on the identity are
      // not seen here.
      _Employer = identity.Employer;

      // roles and each of its entries must not be null.
      _roles = new RoleInformation[roles.Length];
      for (int i = 0; i < roles.Length; ++i) {
        if (roles[i].Contains(":")) {
          // "Sales:ViewOnly" gives role "Sales" with ViewOnly. Unknown level text, as in
          // "Sales:Edit", leaves the default UnlimitedModify. Text after a second colon is
          // ignored.
          string[] roleParts = roles[i].Split(new char[] { ':' });
          _roles[i] = new RoleInformation();
          _roles[i].Role = roleParts[0];
          switch (roleParts[1]) {
            case "ViewOnly":
              _roles[i].AccessLevel = RoleLevel.ViewOnly;
              break;
            case "LimitedModify":
              _roles[i].AccessLevel = RoleLevel.LimitedModify;
              break;
            case "UnlimitedModify":
              _roles[i].AccessLevel = RoleLevel.UnlimitedModify;
              break;
          }
        } else {
          _roles[i] = new RoleInformation();
          _roles[i].Role = roles[i];
          _roles[i].AccessLevel = RoleLevel.UnlimitedModify;
        }
      }
    }

    /// <summary>
    /// creates a custom security principal object
    /// </summary>
    /// <param name="identity"> required identity for principal</param>
    /// <param name="roles">roles that the user belongs to</param>
    /// <param name="Administrator">The Role that is considered the Administrative role</param>
    public CustomPrincipal(IIdentity identity, string[] roles, string Administrator) {
      // This overload leaves Employer null.
      _identity = identity;

      char[] delimiter = new char[] { ':' };


      _roles = new RoleInformation[roles.Length];
      for (int i = 0; i < roles.Length; ++i) {
        if (roles[i].Contains(":")) {
          string[] roleParts = roles[i].Split(delimiter);
          _roles[i] = new RoleInformation();
          _roles[i].Role = roleParts[0];

          switch (roleParts[1]) {
            case "ViewOnly":
              _roles[i].AccessLevel = RoleLevel.ViewOnly;
              break;
            case "LimitedModify":
              _roles[i].AccessLevel = RoleLevel.LimitedModify;
              break;
            case "UnlimitedModify":
              _roles[i].AccessLevel = RoleLevel.UnlimitedModify;
              break;
          }
        } else {
          _roles[i] = new RoleInformation();
          _roles[i].Role = roles[i];
          _roles[i].AccessLevel = RoleLevel.UnlimitedModify;
        }
      }


      _Admin = Administrator;
      // The field is set directly, so the override is on even when Administrator is null.
      _AdminFullAccess = true;
    }


    /// <summary>
    /// Determines if a user is in a certain role
    /// </summary>
    /// <param name="role">Role Name to check for usership</param>
    /// <returns>true if user is a memeber of the role, false if not.</returns>
    public bool IsInRole(string role) {
      // Matching uses ordinal, case-sensitive string equality. With no roles the result is false.
      // Holding the Admin role while the override is on makes every name match.
      bool bInRole = false;
      for (int i = 0; i < _roles.Length; ++i) {
        if (role == _roles[i].Role) {
          bInRole = true;
        } else if (_AdminFullAccess && _roles[i].Role == _Admin) {
          bInRole = true;
        }
      }
      return bInRole;
    }


    /// <summary>
    /// Returns the modification lvel based on what the user's role is. This method will not return
    /// the highest available level if multiple roles are found.
    /// </summary>
    /// <param name="role">Role of which the access level should be returned</param>
    /// <returns>AccessLevel, which can be a value of 0,1,2</returns>
    public RoleLevel AccessLevel(string role) {
      // The last matching entry wins. "Sales:ViewOnly","Sales" gives UnlimitedModify, and the
      // reverse order gives ViewOnly. Asking for the Admin role itself returns that entry's own
      // level, not the override.
      RoleLevel roleLevel = RoleLevel.NoAccess;

      for (int i = 0; i < _roles.Length; ++i) {

        if (role == _roles[i].Role) {
          roleLevel = _roles[i].AccessLevel;
        } else if (_AdminFullAccess && _roles[i].Role == _Admin) {
          // If the user is a member of "Admin role" and _AdminFullAccess is TRUE, then
          // they get unlimited access to everything. Short cut out of function!
          return RoleLevel.UnlimitedModify;
        }
      }
      return roleLevel;
    }
  }

}
