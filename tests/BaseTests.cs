/*
 * Integration tests that run the FL_Main facade against the live MySQL database named by
 * CL_Variable.ConnectionString. Each test keeps its rows apart from existing data with Guid-based
 * names or large random codes. Where the facade returns no key, the test finds the new row's key
 * through raw SQL. CheckBaseTable and CheckLoadList each drive one add, find, rename and delete
 * cycle through the facade delegates they are given.
 */
using System;
using System.Data;
using System.Linq;
using CommonLayer;
using CommonLayer.Classes.CarLoad;
using CommonLayer.Variables;
using FacadeLayer;
using MySqlConnector;
using Xunit;

public class BaseTests
{
    private readonly FL_Main fl = new FL_Main();

    /// <summary>
    /// Returns 32 lowercase hex digits with no dashes, so the name differs on every call.
    /// </summary>
    private static string NewName() { return Guid.NewGuid().ToString("N"); }

    private static SqlParamStruct[] P(params object[] nameValue)
    {
        // Reads the arguments as name, value pairs. Integer division drops an unpaired last name,
        // so P("@a", 1, "@b") gives one entry.
        var p = new SqlParamStruct[nameValue.Length / 2];
        for (int i = 0; i < p.Length; i++)
        {
            p[i].Name = (string)nameValue[2 * i];
            p[i].Value = nameValue[2 * i + 1];
        }
        return p;
    }

    /// <summary>
    /// Runs SQL text on the test database, for rows no facade call adds or finds.
    /// </summary>
    private static DataTable Sql(string text, params object[] nameValue)
    {
        // Opens a fresh connection per call. MySqlDataAdapter.Fill opens and closes the connection
        // itself, and it also runs INSERT text, leaving the returned table empty.
        using (var cn = new MySqlConnection(CL_Variable.ConnectionString))
        using (var cmd = new MySqlCommand(text, cn))
        {
            foreach (var s in P(nameValue))
                cmd.Parameters.AddWithValue(s.Name, s.Value);
            var dt = new DataTable();
            new MySqlDataAdapter(cmd).Fill(dt);
            return dt;
        }
    }

    private static int CodeOf(string table, string name)
    {
        // MAX picks the newest Code when a name repeats; with no match MAX gives NULL and the
        // conversion throws. The table name is pasted into the SQL text, so only fixed names are
        // passed in.
        return Convert.ToInt32(Sql("SELECT MAX(Code) FROM " + table + " WHERE Name = @n", "@n", name).Rows[0][0]);
    }

    [Fact]
    public void FillRunsANamedProcedureAndGetDatabaseListsTheProjectDatabase()
    {
        var name = NewName();
        Assert.True(fl.CarLoadTypeInsert(name));
        // Fill runs the named procedure with no parameters here and must list the load type just
        // added.
        Assert.Contains(fl.Fill("sp_LoadTypeList").AsEnumerable(), r => (string)r["Name"] == name);

        Assert.True(fl.InsertCity(name));
        var row = fl.Fill("sp_SelectCity", P("@Code", CodeOf("tbl_city", name))).Rows[0];
        Assert.Equal(name, row["Name"]);

        // GetDatabase lists databases in a lower-case name column, and the server must hold one
        // called parking.
        Assert.Contains(fl.GetDatabase().AsEnumerable(), r => (string)r["name"] == "parking");
    }

    private void CheckBaseTable(string table, string selectSp, Func<string, bool> insert, Func<string, int, bool> update,
        Func<int, bool> select, Func<int, bool> delete)
    {
        var name = NewName();
        Assert.True(insert(name));
        // Insert returns no key, so the code is found by the unique name.
        int code = CodeOf(table, name);
        Assert.True(select(code));

        // The update delegates take the new name first, then the code.
        Assert.True(update(name + "2", code));
        Assert.Equal(name + "2", fl.Fill(selectSp, P("@Code", code)).Rows[0]["Name"]);

        Assert.True(delete(code));
        // After the delete, the select delegate reports the code as absent.
        Assert.False(select(code));
    }

    [Fact]
    public void CitiesColorsCarNamesAndCarKindsAreAddedRenamedFoundAndDeleted()
    {
        CheckBaseTable("tbl_city", "sp_SelectCity", fl.InsertCity, fl.Update_City, fl.Select_City, fl.Delete_City);
        CheckBaseTable("tbl_color", "sp_SelectColor", fl.InsertColor, fl.Update_Color, fl.Select_Color, fl.Delete_Color);
        CheckBaseTable("tbl_carname", "sp_SelectCar", fl.InsertCar, fl.Update_carName, fl.Select_CarName, fl.Delete_CarName);
        CheckBaseTable("tbl_carkind", "sp_SelectCarKind", fl.InsertCarKind, fl.Update_carKind, fl.Select_CarKind, fl.Delete_CarKind);
    }

    [Fact]
    public void LanguagesAndTranslationsOfFormLabels()
    {
        var name = NewName();
        Assert.True(fl.InsertLan(name));
        int lan = CodeOf("tbl_language", name);
        Assert.True(fl.Edit_Lan(lan, name + "2"));
        Assert.Equal(lan, CodeOf("tbl_language", name + "2"));

        var form = NewName();
        // The two labels are written straight into tbl_formlabel, and the test expects them back
        // in the order lblA, lblB.
        Sql("INSERT INTO tbl_formlabel (FormName, LabelName, Text) VALUES (@f, 'lblA', 'A'), (@f, 'lblB', 'B')", "@f", form);
        var labels = fl.Dispaly_AllTranslat_FormLabel(lan, form);
        Assert.Equal(2, labels.Rows.Count);
        int label = (int)labels.Rows[0]["LabelCode"];

        // Code 0 makes Insert_UpdateTrans add a translation for the first label only, so the
        // second label's Trans stays DBNull.
        Assert.True(fl.Insert_UpdateTrans(lan, 0, "first", label, "A"));
        labels = fl.Dispaly_AllTranslat_FormLabel(lan, form);
        Assert.Equal("first", labels.Rows[0]["Trans"]);
        Assert.Equal(DBNull.Value, labels.Rows[1]["Trans"]);

        // Passing the row's existing Code replaces the translation instead of adding one, so the
        // row count stays at 2.
        Assert.True(fl.Insert_UpdateTrans(lan, (int)labels.Rows[0]["Code"], "second", label, "A"));
        labels = fl.Dispaly_AllTranslat_FormLabel(lan, form);
        Assert.Equal(2, labels.Rows.Count);
        Assert.Equal("second", labels.Rows[0]["Trans"]);
    }

    [Fact]
    public void SettingsAreReadAndWritten()
    {
        var old = fl.GetDataBaseSetting().Rows[0];
        // Random.Next excludes its upper bound, so roll is at most int.MaxValue - 2 and roll + 1
        // below cannot overflow.
        int roll = new Random().Next(1000000, int.MaxValue - 1);
        try
        {
            Assert.True(fl.Update_DataBse_Setting_To_DataBase(P("@BeginTime", "07:30", "@EndTime", "21:00",
                "@RollId", roll, "@NeedPelak", false)));
            var row = fl.GetDataBaseSetting().Rows[0];
            Assert.Equal("07:30", row["BeginTime"]);
            Assert.Equal("21:00", row["EndTime"]);
            Assert.True(fl.Select_RollFromSetting(roll));
            Assert.False(fl.Select_RollFromSetting(roll + 1));

            Assert.True(fl.Update_setting("NeedPelak", true));
            Assert.True(fl.Need_Pelak());
            Assert.True(fl.Update_setting("NeedPelak", false));
            Assert.False(fl.Need_Pelak());
        }
        finally
        {
            // Runs even when an assertion fails and writes back the four settings read before the
            // test.
            fl.Update_DataBse_Setting_To_DataBase(P("@BeginTime", old["BeginTime"], "@EndTime", old["EndTime"],
                "@RollId", old["RollId"], "@NeedPelak", old["NeedPelak"]));
        }

        var name = NewName();
        // An unknown setting name reads as an empty string, and a non-string value such as 42 is
        // read back as the text "42".
        Assert.Equal("", fl.SelectSettingObj(name));
        fl.updateSettingObject(name, "text");
        Assert.Equal("text", fl.SelectSettingObj(name));
        fl.updateSettingObject(name, 42);
        Assert.Equal("42", fl.SelectSettingObj(name));
    }

    [Fact]
    public void CardPeriodMustLieInsideTheSettingsHours()
    {
        var row = fl.GetDataBaseSetting().Rows[0];
        var begin = Convert.ToDateTime(row["BeginTime"].ToString());
        var end = Convert.ToDateTime(row["EndTime"].ToString());
        Assert.True(fl.Check_TimeKartValid(begin, begin.AddHours(1)));
        // A period that starts and ends at EndTime is rejected, while one hour starting at
        // BeginTime passes.
        Assert.False(fl.Check_TimeKartValid(end, end));
    }

    [Fact]
    public void ProgramCalendarAndPropertiesOfASubProgram()
    {
        int sub = new Random().Next(1000000, int.MaxValue);
        // Calendar and property rows go in by raw SQL under a random SubProgramCode, so only these
        // rows match; the dates are stored as yyyy/MM/dd text.
        Sql("INSERT INTO tbl_programcalender (SubProgramCode, BeginDate, EndDate, Description) VALUES (@s, '1403/01/01', '1403/12/29', 'year')", "@s", sub);
        Sql("INSERT INTO tbl_programproperty (SubProgramCode, Name, Value) VALUES (@s, 'Capacity', '120')", "@s", sub);

        var cal = fl.GetCurrentProgramCalender(P("@SubProgramCode", sub, "@Date", "1403/05/01"));
        Assert.Equal("year", Assert.Single(cal.AsEnumerable())["Description"]);
        // A date after the calendar row's end gives no row.
        Assert.Empty(fl.GetCurrentProgramCalender(P("@SubProgramCode", sub, "@Date", "1404/01/01")).Rows);

        var prop = Assert.Single(fl.GetCurrentProgramProperty(sub).AsEnumerable());
        Assert.Equal("Capacity", prop["Name"]);
        Assert.Equal("120", prop["Value"]);
    }

    private static void CheckLoadList(Func<string, bool> insert, Func<string, int, bool> edit, Func<int, bool> delete,
        Func<DataTable> list)
    {
        var name = NewName();
        Assert.True(insert(name));
        // Single throws if the name matches no row or more than one, so each list must show the
        // new row exactly once under the ID column.
        int id = (int)list().AsEnumerable().Single(r => (string)r["Name"] == name)["ID"];
        Assert.True(edit(name + "2", id));
        Assert.Equal(name + "2", list().AsEnumerable().Single(r => (int)r["ID"] == id)["Name"]);
        Assert.True(delete(id));
        Assert.DoesNotContain(list().AsEnumerable(), r => (int)r["ID"] == id);
    }

    [Fact]
    public void CarLoadTypesDestinationsAndLoads()
    {
        CheckLoadList(fl.CarLoadTypeInsert, fl.CarLoadTypeEdit, fl.CarLoadTypeDelete, fl.CarLoadTypeList);
        CheckLoadList(fl.CarLoadDestInsert, fl.CarLoadDestEdit, fl.CarLoadDestDelete, fl.CarLoadDestList);

        int car = new Random().Next(1000000, int.MaxValue);
        // CarLoadObjectInsert returns no key, so the row is found by the random CarprinfoID.
        Assert.True(fl.CarLoadObjectInsert(new CarLoad { CarprinfoID = car, LoadTypeID = 1, LoadSourceID = 2, LoadDestID = 3, Capacity = 9 }));
        var row = Assert.Single(Sql("SELECT * FROM tbl_carload WHERE CarprinfoID = @c", "@c", car).AsEnumerable());
        Assert.Equal(3, row["LoadDestID"]);
        Assert.Equal(9, row["Capacity"]);
    }
}
