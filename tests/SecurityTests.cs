/*
 * Checks how CustomPrincipal and myCustomPrincipal turn "Area:Level" role strings into RoleLevel
 * values, their admin override, and how myCustomPrincipal's Constructor swaps the identity and
 * roles. The assembly attribute makes all test classes in this assembly run one after another.
 */
using System.Security.Principal;
using System.Threading;
using caldeLor.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace caldeLor.Tests
{
    public class SecurityTests
    {
        /// <summary>
        /// Two roles carry a level after the colon, and "Staff" carries none.
        /// </summary>
        private static readonly string[] Roles = { "Sales:ViewOnly", "Stock:LimitedModify", "Staff" };

        [Fact]
        public void CustomPrincipalGivesRolesAndLevels()
        {
            cIdentity identity = new cIdentity("ann", "Acme");
            CustomPrincipal principal = new CustomPrincipal(identity, Roles);

            // IsInRole matches the area name before the colon.
            Assert.True(principal.IsInRole("Sales"));
            Assert.False(principal.IsInRole("Admin"));
            Assert.Equal(RoleLevel.ViewOnly, principal.AccessLevel("Sales"));
            Assert.Equal(RoleLevel.LimitedModify, principal.AccessLevel("Stock"));
            // A bare role gives UnlimitedModify, and an area not listed gives NoAccess.
            Assert.Equal(RoleLevel.UnlimitedModify, principal.AccessLevel("Staff"));
            Assert.Equal(RoleLevel.NoAccess, principal.AccessLevel("Payroll"));
            // Employer comes from the second argument of cIdentity.
            Assert.Equal("Acme", principal.Employer);
        }

        [Fact]
        public void CustomPrincipalAdminOverride()
        {
            GenericIdentity identity = new GenericIdentity("root");
            // The third argument names the admin role. Since the roles include "Admin", any role
            // name passes and every area is UnlimitedModify.
            CustomPrincipal principal = new CustomPrincipal(identity, new[] { "Admin", "Sales:ViewOnly" }, "Admin");

            Assert.True(principal.IsInRole("Anything"));
            Assert.Equal(RoleLevel.UnlimitedModify, principal.AccessLevel("Sales"));
            Thread.CurrentPrincipal = principal;
            Assert.Same(identity, Thread.CurrentPrincipal.Identity);

            CustomPrincipal plain = new CustomPrincipal(new cIdentity("bob", "Acme"), Roles);
            plain.AdminFullAccess = true;
            // Full access stays off while no admin role name is set. Once "Staff", which the roles
            // contain, is named, it turns on and any role passes.
            Assert.False(plain.AdminFullAccess);
            Assert.False(plain.IsInRole("Anything"));
            plain.Admin = "Staff";
            plain.AdminFullAccess = true;
            Assert.True(plain.IsInRole("Anything"));
        }

        [Fact]
        public void MyCustomPrincipalRolesOverrideAndConstructor()
        {
            myCustomPrincipal user = new myCustomPrincipal(new GenericIdentity("ann"), Roles);
            Assert.True(user.IsInRole("Stock"));
            Assert.False(user.IsInRole("Admin"));
            Assert.Equal(RoleLevel.LimitedModify, user.AccessLevel("Stock"));
            Assert.Equal(RoleLevel.NoAccess, user.AccessLevel("Payroll"));

            // The extra arguments set the admin role, full name, job position and an unsigned user
            // number.
            myCustomPrincipal admin = new myCustomPrincipal(new GenericIdentity("root"), new[] { "Admin" },
                "Admin", "Root User", "Manager", 7);
            Assert.True(admin.IsInRole("Sales"));
            Assert.Equal(RoleLevel.UnlimitedModify, admin.AccessLevel("Sales"));

            GenericIdentity other = new GenericIdentity("eve");
            // Constructor replaces the identity and roles but keeps the admin name, the
            // full-access flag and the profile fields. Without "Admin" among the new roles, Sales
            // drops to ViewOnly and Stock is not held.
            admin.Constructor(other, new[] { "Sales:ViewOnly" });
            Assert.Same(other, admin.Identity);
            Assert.Equal(RoleLevel.ViewOnly, admin.AccessLevel("Sales"));
            Assert.False(admin.IsInRole("Stock"));
            Assert.Equal("Admin", admin.Admin);
            Assert.True(admin.AdminFullAccess);
            Assert.Equal("Root User", admin.FullName);
            Assert.Equal("Manager", admin.JobPosition);
            Assert.Equal(7u, admin.UserNum);
        }

        [Fact]
        public void UnknownLevelKeepsUnlimitedAndLastEntryDecides()
        {
            cIdentity identity = new cIdentity("ann", "Acme");
            // An unknown level such as "Edit" counts as UnlimitedModify.
            Assert.Equal(RoleLevel.UnlimitedModify, new CustomPrincipal(identity, new[] { "Sales:Edit" }).AccessLevel("Sales"));
            Assert.Equal(RoleLevel.UnlimitedModify, new myCustomPrincipal(identity, new[] { "Sales:Edit" }).AccessLevel("Sales"));
            // When an area repeats, the last entry decides: ViewOnly then bare gives
            // UnlimitedModify, and bare then ViewOnly gives ViewOnly.
            Assert.Equal(RoleLevel.UnlimitedModify, new CustomPrincipal(identity, new[] { "Sales:ViewOnly", "Sales" }).AccessLevel("Sales"));
            Assert.Equal(RoleLevel.ViewOnly, new myCustomPrincipal(identity, new[] { "Sales", "Sales:ViewOnly" }).AccessLevel("Sales"));
        }
    }
}
