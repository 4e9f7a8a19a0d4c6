namespace caldeLor.Security {

  /// <summary>
  /// The modification rights a role gives, in rising order.
  /// </summary>
  public enum RoleLevel {
    NoAccess,
    ViewOnly,
    LimitedModify,
    UnlimitedModify
  }

}
