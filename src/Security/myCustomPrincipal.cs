using System;
using System.Security.Principal;


namespace caldeLor.Security {


  /// <summary>
  /// Parses roles the same way CustomPrincipal does. It also carries FullName, JobPosition and
  /// UserNum.
  /// </summary>
  public class myCustomPrincipal : IPrincipal {

    #region " Member Variables "

    private IIdentity _identity;

    private string _Admin;
    private bool _AdminFullAccess = false;

    private RoleInformation[] _roles;
    private RoleInformation[] _roleInfo;

    private string m_FullName;
    private string m_JobPosition;
    private uint m_UserNum = 0;
    #endregion


    #region " Properties "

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

    public IIdentity Identity {
      // Returns the identity exactly as passed in, of any IIdentity type.
      get { return _identity; }
    }

    public string FullName {
      get { return m_FullName; }
      set { m_FullName = value; }
    }

    public string JobPosition {
      get { return m_JobPosition; }
      set { m_JobPosition = value; }
    }

    public uint UserNum {
      get { return m_UserNum; }
      set { m_UserNum = value; }
    }

    #endregion

    /// <summary>
    /// This method is public. Calling it again replaces the identity and roles but leaves Admin,
    /// the override and the profile fields unchanged.
    /// </summary>
    public void Constructor(IIdentity identity, string[] roles) {
      _identity = identity;

      // roles and each of its entries must not be null.
      _roles = new RoleInformation[roles.Length];
      for (int i = 0; i < roles.Length; ++i) {
        if (roles[i].Contains(":")) {
          // "Sales:LimitedModify" gives role "Sales" with LimitedModify. An unrecognised level
          // keeps UnlimitedModify, and anything after a second colon is dropped.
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
    /// <param name="roles"> roles that the user belongs to</param>
    public myCustomPrincipal(IIdentity identity, string[] roles) {
      // Admin stays null, the override stays off, the names stay null and UserNum stays 0.
      Constructor(identity, roles);
    }

    /// <summary>
    /// creates a custom security principal object
    /// </summary>
    /// <param name="identity"> required identity for principal</param>
    /// <param name="roles"> roles that the user belongs to</param>
    public myCustomPrincipal(IIdentity identity, string[] roles, string FullName, string JobPosition) {
      Constructor(identity, roles);
      m_FullName = FullName;
      m_JobPosition = JobPosition;
    }

    /// <summary>
    /// creates a custom security principal object
    /// </summary>
    /// <param name="identity"> required identity for principal</param>
    /// <param name="roles"> roles that the user belongs to</param>
    public myCustomPrincipal(IIdentity identity, string[] roles, string FullName, string JobPosition, uint User_no) {
      Constructor(identity, roles);
      m_FullName = FullName;
      m_JobPosition = JobPosition;
      m_UserNum = User_no;
    }

    /// <summary>
    /// creates a custom security principal object
    /// </summary>
    /// <param name="identity"> required identity for principal</param>
    /// <param name="roles">roles that the user belongs to</param>
    /// <param name="Administrator">The Role that is considered the Administrative role</param>
    public myCustomPrincipal(IIdentity identity, string[] roles, string Administrator) {
      Constructor(identity, roles);
      _Admin = Administrator;
      // Set directly, bypassing the AdminFullAccess setter check, so a null Administrator still
      // turns the override on.
      _AdminFullAccess = true;
    }

    /// <summary>
    /// creates a custom security principal object
    /// </summary>
    /// <param name="identity"> required identity for principal</param>
    /// <param name="roles">roles that the user belongs to</param>
    /// <param name="Administrator">The Role that is considered the Administrative role</param>
    public myCustomPrincipal(IIdentity identity, string[] roles, string Administrator, string FullName, string JobPosition) {
      Constructor(identity, roles);

      m_FullName = FullName;
      m_JobPosition = JobPosition;

      _Admin = Administrator;
      _AdminFullAccess = true;
    }

    /// <summary>
    /// creates a custom security principal object
    /// </summary>
    /// <param name="identity"> required identity for principal</param>
    /// <param name="roles">roles that the user belongs to</param>
    /// <param name="Administrator">The Role that is considered the Administrative role</param>
    public myCustomPrincipal(IIdentity identity, string[] roles, string Administrator, string FullName, string JobPosition, uint User_no) {
      Constructor(identity, roles);

      m_FullName = FullName;
      m_JobPosition = JobPosition;
      m_UserNum = User_no;

      _Admin = Administrator;
      _AdminFullAccess = true;
    }

    /// <summary>
    /// Determines if a user is in a certain role
    /// </summary>
    /// <param name="role">Role Name to check for usership</param>
    /// <returns>true if user is a memeber of the role, false if not.</returns>
    public bool IsInRole(string role) {

      // Compared ordinally and case-sensitively. An empty role list returns false. With the
      // override on, membership in Admin makes any name return true.
      bool bInRole = false;
      for (int i = 0; i < _roles.Length; ++i) {
        if (role == _roles[i].Role) {
          bInRole = true;
        } else if (_AdminFullAccess && _roles[i].Role == _Admin) {// if the user is Admin and has access to everything...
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
      // When several entries match, the last one decides. "Ops","Ops:ViewOnly" yields ViewOnly.
      // Requesting the Admin role by name returns its stored level, because the first branch
      // matches before the override.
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
