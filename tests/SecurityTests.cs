/*
 * Exercises the facade's account layer against the shared database. Users and groups are created
 * with unique names and read back by filtering the DataTables the facade returns; they are then
 * logged in, edited, given permissions or deleted. Login fills CL_Variable.MainUser, and later
 * checks such as IsValidUser, the password log line and the login-state log depend on that user,
 * so each test logs in before making them. Failed logins and failed database writes reach the
 * caller as EOS_Exception. No rows are removed afterwards, so the unique names are what keep the
 * tests from colliding.
 */
using System;
using System.IO;
using System.Linq;
using CommonLayer.Enums;
using CommonLayer.EOS_Exception;
using CommonLayer.UserAccount;
using CommonLayer.Variables;
using FacadeLayer;
using Xunit;

public class SecurityTests
{
    /// <summary>
    /// Appends 16 hex digits of a new GUID, so names created on the shared database do not clash
    /// across tests or runs.
    /// </summary>
    private static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 16);

    /// <summary>
    /// Each call makes a fresh temporary folder, so a password log written there holds only that
    /// call's lines.
    /// </summary>
    private static string NewFolder() => Directory.CreateTempSubdirectory().FullName;

    private static CL_UserAccount Account(string username, string password) =>
        new CL_UserAccount { Username = username, Password = password };

    /// <summary>
    /// Adds a user as a caller does and gives back its id from the user list.
    /// </summary>
    private static long NewUser(string username, string password, long groupId = 0)
    {
        Assert.True(FL_Main.AddUser(new CL_UserAccount { Username = username, Password = password, GroupId = groupId }, NewFolder()));
        // The id is found by selecting on the unique name; Single fails the test if the add
        // produced no row or more than one.
        return Convert.ToInt64(FL_Main.GetOnlyListUser().Select($"Username = '{username}'").Single()["Id"]);
    }

    private static long NewGroup(string name)
    {
        Assert.True(FL_Main.AddGroup(new CL_UserGroup { Name = name }));
        // Groups are found the same way, by their unique name in GetListGroup.
        return Convert.ToInt64(FL_Main.GetListGroup().Select($"Name = '{name}'").Single()["Id"]);
    }

    [Fact]
    public void LoginAcceptsOnlyTheRightPasswordAndSetsTheMainUser()
    {
        var name = Unique("u");
        var id = NewUser(name, "secret");
        // GetUserName only reports whether the username exists; a fresh unique name must not.
        Assert.True(FL_Main.GetUserName(new CL_UserAccount { Username = name }));
        Assert.False(FL_Main.GetUserName(new CL_UserAccount { Username = Unique("u") }));

        // A wrong password and an unknown user both throw rather than return false.
        Assert.Throws<EOS_Exception>(() => FL_Main.Login(Account(name, "wrong")));
        Assert.Throws<EOS_Exception>(() => FL_Main.Login(Account(Unique("u"), "secret")));

        // A successful login sets CL_Variable.MainUser, which the next asserts read.
        Assert.True(FL_Main.Login(Account(name, "secret")));
        Assert.Equal(id, CL_Variable.MainUser.Id);
        Assert.Equal(name, CL_Variable.MainUser.Username);
        // A new user with no saved permissions is refused method id 1.
        Assert.False(FL_EOSSecurity.IsValidUser(1));
    }

    [Fact]
    public void UpdateLoginReplacesThePasswordAndLogsOneLine()
    {
        var name = Unique("u");
        NewUser(name, "old");
        FL_Main.Login(Account(name, "old"));
        var folder = NewFolder();

        // The current password is passed as the last argument; the new password replaces it, and
        // one line goes to LogPassword.txt in the given folder.
        Assert.True(FL_Main.UpdateLogin(new CL_UserAccount { Username = name, Password = "old", NewPassword = "new" }, folder, "old"));
        Assert.True(FL_Main.Login(Account(name, "new")));
        Assert.Throws<EOS_Exception>(() => FL_Main.Login(Account(name, "old")));
        // Assert.Single also checks that the update wrote exactly one line to the log.
        var line = Assert.Single(File.ReadAllLines(Path.Combine(folder, "LogPassword.txt")));
        Assert.EndsWith("For User: " + name, line);

        // SetCodedPassword gives the same result each time and ignores surrounding spaces, so
        // padded input codes the same as trimmed input.
        var coded = FL_EOSSecurity.SetCodedPassword("new");
        Assert.Equal(coded, FL_EOSSecurity.SetCodedPassword(" new "));
        Assert.NotEqual(coded, FL_EOSSecurity.SetCodedPassword("old"));
    }

    [Fact]
    public void UsersAreAddedEditedListedAndDeleted()
    {
        var admin = Unique("u");
        NewUser(admin, "pw");
        FL_Main.Login(Account(admin, "pw"));
        var group = Unique("g");
        var groupId = NewGroup(group);
        var folder = NewFolder();
        var added = Unique("u");
        Assert.True(FL_Main.AddUser(new CL_UserAccount { Username = added, Password = "first" }, folder));
        // The logged-in admin is named at the start of the line and the added user at its end.
        var line = Assert.Single(File.ReadAllLines(Path.Combine(folder, "LogPassword.txt")));
        Assert.StartsWith("User: " + admin + " , ", line);
        Assert.EndsWith("For User: " + added, line);
        var id = Convert.ToInt64(FL_Main.GetOnlyListUser().Select($"Username = '{added}'").Single()["Id"]);
        Assert.True(FL_Main.Login(Account(added, "first")));
        var name = Unique("u");

        // Renames the user, changes its password from first to second and moves it into the new
        // group in one call.
        Assert.True(FL_Main.UpdateUserAccount(new CL_UserAccount { Id = id, Username = name, Password = "second", GroupId = groupId }, NewFolder(), "first"));
        // GetListGroupUser joins each user to its group, so the new group's name shows as
        // GroupName.
        var row = FL_Main.GetListGroupUser().Select($"Id = {id}").Single();
        Assert.Equal(name, row["Username"]);
        Assert.Equal(group, row["GroupName"]);
        Assert.True(FL_Main.Login(Account(name, "second")));
        // A database error (here a name another user has) reaches the caller as the EOS type.
        Assert.Throws<EOS_Exception>(() => FL_Main.UpdateUserAccount(new CL_UserAccount { Id = id, Username = admin, GroupId = groupId }, NewFolder(), ""));

        // After deletion the user is gone from the list and can no longer log in.
        Assert.True(FL_Main.DeleteUser(id));
        Assert.Empty(FL_Main.GetOnlyListUser().Select($"Id = {id}"));
        Assert.Throws<EOS_Exception>(() => FL_Main.Login(Account(name, "second")));

        var city = Unique("c");
        // InsertCity is called on an instance, unlike most facade calls in these tests.
        Assert.True(new FL_Main().InsertCity(city));
        Assert.Single(FL_Main.GetListCity().Select($"Name = '{city}'"));
    }

    [Fact]
    public void GroupsAreAddedRenamedListedAndDeletedByEitherCall()
    {
        var id = NewGroup(Unique("g"));
        var name = Unique("g");
        // UpdateGroup renames the group by Id, and GetOnlyGroup then shows the new name.
        Assert.True(FL_Main.UpdateGroup(new CL_UserGroup { Id = id, Name = name }));
        Assert.Equal(name, FL_Main.GetOnlyGroup().Select($"Id = {id}").Single()["Name"]);

        Assert.True(FL_Main.DeleteGroup(id));
        Assert.Empty(FL_Main.GetListGroup().Select($"Id = {id}"));

        var other = NewGroup(Unique("g"));
        // The instance overload takes an int id, so the long id is narrowed; the test checks that
        // both the static and the instance delete work.
        Assert.True(new FL_Main().DeleteGroup((int)other));
        Assert.Empty(FL_Main.GetOnlyGroup().Select($"Id = {other}"));
        // A group without a name makes the add throw EOS_Exception rather than return false.
        Assert.Throws<EOS_Exception>(() => FL_Main.AddGroup(new CL_UserGroup { Name = null }));
    }

    [Fact]
    public void SavedPermissionsOfUserAndGroupDecideIsValidUserAfterLogin()
    {
        var groupId = NewGroup(Unique("g"));
        var name = Unique("u");
        var id = NewUser(name, "pw", groupId);

        // Permission tables hold one row per method, with a MethodId and an Allowed flag; row 0 is
        // granted to the user and row 1 to the group.
        var own = FL_Main.GetPermissionUser(id);
        own.Rows[0]["Allowed"] = true;
        Assert.True(FL_Main.UpdatePermissionUser(own));
        var ofGroup = FL_Main.GetPermissionGroup(groupId);
        ofGroup.Rows[1]["Allowed"] = true;
        Assert.True(FL_Main.UpdatePermissionGroup(ofGroup));

        // Read back, the user's table keeps only its own grant; the group's grant is stored with
        // the group.
        var saved = FL_Main.GetPermissionUser(id);
        Assert.True((bool)saved.Rows[0]["Allowed"]);
        Assert.False((bool)saved.Rows[1]["Allowed"]);
        Assert.True((bool)FL_Main.GetPermissionGroup(groupId).Rows[1]["Allowed"]);

        // Permissions are read at login, so after logging in IsValidUser accepts methods granted
        // to the user or to its group and still refuses an ungranted one.
        FL_Main.Login(Account(name, "pw"));
        Assert.True(FL_EOSSecurity.IsValidUser(own.Rows[0]["MethodId"]));
        Assert.True(FL_EOSSecurity.IsValidUser(ofGroup.Rows[1]["MethodId"]));
        Assert.False(FL_EOSSecurity.IsValidUser(own.Rows[2]["MethodId"]));

        // The revoke is saved, and a fresh login reloads the permissions before the check.
        saved.Rows[0]["Allowed"] = false;
        FL_Main.UpdatePermissionUser(saved);
        FL_Main.Login(Account(name, "pw"));
        Assert.False(FL_EOSSecurity.IsValidUser(own.Rows[0]["MethodId"]));
    }

    [Fact]
    public void UsersGivenAccessToACustomerAreTheOnesListedForIt()
    {
        var first = NewUser(Unique("u"), "pw");
        var second = NewUser(Unique("u"), "pw");
        NewUser(Unique("u"), "pw");
        // A random customer number from a high range is used directly; no customer record is
        // created for it.
        var customer = Random.Shared.Next(1_000_000, int.MaxValue);

        // The IN filter selects the rows of the first two users only, leaving the third without
        // access.
        var rows = FL_EOSSecurity.GetListUserForAccessCustomer().Select($"Id IN ({first}, {second})");
        FL_EOSSecurity.SetAccessUserBeCustomer(rows, customer);

        var ids = FL_EOSSecurity.GetListUserAccessPerson(customer).Rows.Cast<System.Data.DataRow>()
            .Select(r => Convert.ToInt64(r["Id"])).OrderBy(i => i);
        Assert.Equal(new[] { first, second }.OrderBy(i => i), ids);

        // Setting access again with only the second user replaces the earlier set rather than
        // adding to it.
        FL_EOSSecurity.SetAccessUserBeCustomer(FL_EOSSecurity.GetListUserForAccessCustomer().Select($"Id = {second}"), customer);
        Assert.Equal(second, Convert.ToInt64(Assert.Single(FL_EOSSecurity.GetListUserAccessPerson(customer).Rows.Cast<System.Data.DataRow>())["Id"]));
    }

    [Fact]
    public void LoginAndLogoutAreLoggedWithTheServerTime()
    {
        var name = Unique("u");
        var id = NewUser(name, "pw");
        FL_Main.Login(Account(name, "pw"));

        // Each state change writes a log row for MainUser.
        Assert.True(FL_EOSSecurity.StateLoginUser(CL_Enums.StateLogin.Login));
        Assert.True(FL_EOSSecurity.StateLoginUser(CL_Enums.StateLogin.Logout));

        // Sorting on Id keeps the rows in insert order, so the Login row comes before the Logout
        // row.
        var rows = FL_EOSSecurity.GetListLog().Select($"UserId = {id}", "Id");
        Assert.Equal(new[] { (int)CL_Enums.StateLogin.Login, (int)CL_Enums.StateLogin.Logout }, rows.Select(r => (int)r["State"]));
        Assert.All(rows, r => Assert.True(((DateTime)r["LogDate"] - FL_Main.GetServerDateTime()).Duration() < TimeSpan.FromMinutes(1)));
        // Each log row carries the username alongside UserId.
        Assert.Equal(name, rows[0]["Username"]);
    }
}
