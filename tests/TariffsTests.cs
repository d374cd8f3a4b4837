/*
 * Tests tariff rules ('Roll') through FL_Main instances. A rule has hourly price rows and day,
 * week and month duration rows for each car kind; these are saved one row at a time with an action
 * string and a ref code, or all at once from a DataSet. Helpers create a rule, a price row or a
 * duration row and return the generated code, and later lookups are compared against those codes
 * in insert order. Where no facade call reads a value, SqlInt queries the database directly. The
 * last test ties a rule to customers, subscriptions and car entries to check what counts as using
 * it.
 */
using System;
using System.Data;
using System.Linq;
using CommonLayer.Classes;
using CommonLayer.Classes.Car;
using CommonLayer.Classes.Customer;
using CommonLayer.Classes.Kart;
using CommonLayer.Classes.Roll;
using CommonLayer.Variables;
using FacadeLayer;
using MySqlConnector;
using Xunit;

public class TariffsTests
{
    /// <summary>
    /// xUnit builds a new class instance for each test, so every test gets its own facade.
    /// </summary>
    private readonly FL_Main fl = new FL_Main();

    private static string Unique()
    {
        // Twelve hex digits of a GUID are enough to keep names and shortcut keys unique in the
        // shared database.
        return Guid.NewGuid().ToString("N").Substring(0, 12);
    }

    private int NewRoll()
    {
        int code = 0;
        // The action string chooses insert, update or delete; on insert the generated code comes
        // back through the ref argument.
        Assert.True(fl.Insert_Update_Delete_Roll(new Roll { Name = "T" + Unique(), ShortcutKey = Unique() }, "insert", ref code));
        return code;
    }

    private int AddPrice(int roll, int kind, string from, string to, int hourePrice)
    {
        int code = 0;
        // FirstPrice is always 5 here; only the car kind, the time span and the hourly price vary.
        var price = new RollPrice { RollId = roll, CarkindId = kind, FromTime = from, ToTime = to, HourePrice = hourePrice, FirstPrice = 5 };
        Assert.True(fl.Insert_Update_Delete_RollPrice(price, "insert", ref code));
        return code;
    }

    private int AddDuration(int roll, int kind, int dayPrice)
    {
        int code = 0;
        // Week and month prices are derived from the day price, so a day price of 100 gives 600
        // and 2500.
        var duration = new RollDuration { RollId = roll, CarKindId = kind, DayPrice = dayPrice, WeekPrice = 6 * dayPrice, MounthPrice = 25 * dayPrice };
        Assert.True(fl.Insert_Update_Delete_RollDiuration(duration, "insert", ref code));
        return code;
    }

    private static int[] Codes(DataTable dt)
    {
        // Codes keep the table's row order, so comparing them with arrays assumes the facade
        // returns rows in insert order.
        return dt.Rows.Cast<DataRow>().Select(r => (int)r["Code"]).ToArray();
    }

    /// <summary>
    /// The first cell of SQL text run on the test database, for what no facade call reads.
    /// </summary>
    private static int SqlInt(string text, string name, object value)
    {
        // Opens its own connection from CL_Variable.ConnectionString for each call; the using
        // blocks close it even when the query throws.
        using (var cn = new MySqlConnection(CL_Variable.ConnectionString))
        using (var cmd = new MySqlCommand(text, cn))
        {
            cmd.Parameters.AddWithValue(name, value);
            cn.Open();
            // ExecuteScalar returns the first cell; if that cell is NULL, Convert.ToInt32 throws
            // rather than giving 0.
            return Convert.ToInt32(cmd.ExecuteScalar());
        }
    }

    private int NewCarKind()
    {
        string name = "K" + Unique();
        Assert.True(fl.InsertCarKind(name));
        // InsertCarKind reports only success, so the new code is read back by the unique name,
        // with MAX picking one value.
        return SqlInt("SELECT MAX(Code) FROM tbl_carkind WHERE Name = @n", "@n", name);
    }

    [Fact]
    public void RuleIsSavedReadFoundByItsKeyAndDeletedWithItsRows()
    {
        string key = Unique();
        // TopPrice, LessPrice, Raiegan and Kind are each read back through their own facade call
        // below.
        var roll = new Roll { Name = "Rule " + key, TopPrice = 120, LessPrice = 15, Raiegan = 10, Kind = 1, ShortcutKey = key, Description = "day" };
        int code = 0;
        Assert.True(fl.Insert_Update_Delete_Roll(roll, "insert", ref code));
        Assert.True(code > 0);
        Assert.Equal(1, fl.Roll_Kind(code));
        Assert.Equal(120, fl.roll_TopMin(code));
        Assert.Equal(15, fl.roll_LessMin(code));
        Assert.Equal(10, fl.Roll_Raiegan(code));
        // SelectRollCode finds the rule by its ShortcutKey and returns the code as a string.
        Assert.Equal(code.ToString(), fl.SelectRollCode(key));

        // An update finds the row by the Code set on the object.
        roll.Code = code;
        roll.Name = "Renamed " + key;
        roll.TopPrice = 200;
        Assert.True(fl.Insert_Update_Delete_Roll(roll, "update", ref code));
        // GetRoll returns a DataSet whose first table holds the rule and whose RollPrice and
        // RollDuration tables hold its rows.
        DataRow row = fl.GetRoll(code).Tables[0].Rows[0];
        Assert.Equal("Renamed " + key, row["Name"]);
        Assert.Equal(200, row["TopPrice"]);

        // Check_roll_hasprice is true while the rule has neither price nor duration rows, and
        // false once it has them.
        Assert.True(fl.Check_roll_hasprice(code));
        AddPrice(code, 1, "00:00", "23:59", 50);
        AddDuration(code, 1, 100);
        Assert.False(fl.Check_roll_hasprice(code));

        // Deleting the rule removes its price and duration rows as well, as the three empty tables
        // show.
        Assert.True(fl.Insert_Update_Delete_Roll(roll, "delete", ref code));
        DataSet ds = fl.GetRoll(code);
        Assert.Equal(0, ds.Tables[0].Rows.Count);
        Assert.Equal(0, ds.Tables["RollPrice"].Rows.Count);
        Assert.Equal(0, ds.Tables["RollDuration"].Rows.Count);
        Assert.Equal("", fl.SelectRollCode(key));
    }

    [Fact]
    public void PriceRowsAreSavedOneByOneAndReadPerCarKind()
    {
        int roll = NewRoll();
        int morning = AddPrice(roll, 1, "00:00", "12:00", 100);
        int evening = AddPrice(roll, 1, "12:00", "23:59", 200);
        AddPrice(roll, 2, "00:00", "23:59", 300);

        // All three readers return the same two rows for car kind 1, in insert order, and leave
        // out the kind 2 row.
        Assert.Equal(new[] { morning, evening }, Codes(fl.CheckValidPrice_Carkind(roll, 1)));
        Assert.Equal(new[] { morning, evening }, Codes(fl.Roll_Price_Cal(roll, 1)));
        Assert.Equal(new[] { morning, evening }, Codes(fl.Roll_HourMax_input(roll, 1)));
        // check_roll4kind_price tells whether the rule has any price row for the given car kind.
        Assert.True(fl.check_roll4kind_price(roll, 2));
        Assert.False(fl.check_roll4kind_price(roll, 3));

        // The update rewrites every field of the row chosen by Code.
        var price = new RollPrice { Code = evening, RollId = roll, CarkindId = 1, FromTime = "13:00", ToTime = "23:59", HourePrice = 250 };
        Assert.True(fl.Insert_Update_Delete_RollPrice(price, "update", ref evening));
        DataRow row = fl.GetRoll(roll).Tables["RollPrice"].Select("Code = " + evening)[0];
        Assert.Equal("13:00", row["FromTime"]);
        Assert.Equal(250, row["HourePrice"]);

        // The delete needs only the Code; the object's other fields are left over from the update.
        price.Code = morning;
        Assert.True(fl.Insert_Update_Delete_RollPrice(price, "delete", ref morning));
        Assert.Equal(new[] { evening }, Codes(fl.CheckValidPrice_Carkind(roll, 1)));
    }

    [Fact]
    public void PriceCheckOfTheEditFormLeavesOutTheRowBeingEdited()
    {
        int roll = NewRoll();
        int first = AddPrice(roll, 1, "00:00", "12:00", 100);
        int second = AddPrice(roll, 1, "12:00", "23:59", 200);

        // The edit form's check takes the code being edited and returns the other rows of that
        // kind, so a row is never compared with itself.
        Assert.Equal(new[] { second }, Codes(fl.CheckValidPrice_Carkind_Edit(roll, 1, first)));
        Assert.Equal(new[] { first }, Codes(fl.CheckValidPrice_Carkind_Edit(roll, 1, second)));
    }

    [Fact]
    public void UpdateRollInfoSavesAddedChangedAndDeletedRowsInOneCall()
    {
        int roll = NewRoll();
        int keptPrice = AddPrice(roll, 1, "00:00", "12:00", 100);
        int goingPrice = AddPrice(roll, 1, "12:00", "23:59", 200);
        int keptDuration = AddDuration(roll, 1, 10);
        int goingDuration = AddDuration(roll, 2, 20);

        // The DataSet's changes are all sent back in one call: the modified, deleted and new rows
        // are each saved.
        DataSet ds = fl.GetRoll(roll);
        DataTable prices = ds.Tables["RollPrice"], durations = ds.Tables["RollDuration"];
        prices.Select("Code = " + keptPrice)[0]["HourePrice"] = 150;
        prices.Select("Code = " + goingPrice)[0].Delete();
        DataRow added = prices.NewRow();
        added["RollId"] = roll;
        added["CarkindId"] = 3;
        added["FromTime"] = "06:00";
        added["ToTime"] = "18:00";
        // The chained assignment gives the new row's four price columns the same value, 70.
        added["FirstPrice"] = added["HourePrice"] = added["InputPrice"] = added["DisTime"] = 70;
        prices.Rows.Add(added);
        durations.Select("Code = " + keptDuration)[0]["DayPrice"] = 15;
        durations.Select("Code = " + goingDuration)[0].Delete();
        // Values go in column order: null Code, RollId, day 30, week 180, month 700 and car kind
        // 3, as the read-back below shows.
        durations.Rows.Add(null, roll, 30, 180, 700, 3);
        Assert.True(fl.UpdateRollInfo(ds));
        // The added row takes its new code, so a second save of the same DataSet updates it.
        Assert.NotEqual(DBNull.Value, added["Code"]);
        // Changing the saved row and saving again must update it rather than insert it a second
        // time, which the count of two price rows confirms.
        added["HourePrice"] = 80;
        Assert.True(fl.UpdateRollInfo(ds));

        ds = fl.GetRoll(roll);
        prices = ds.Tables["RollPrice"];
        durations = ds.Tables["RollDuration"];
        // Each table holds the kept row and the added row; the deleted rows are gone.
        Assert.Equal(2, prices.Rows.Count);
        Assert.Equal(150, prices.Select("Code = " + keptPrice)[0]["HourePrice"]);
        Assert.Equal(80, prices.Select("CarkindId = 3")[0]["HourePrice"]);
        Assert.Equal(2, durations.Rows.Count);
        Assert.Equal(15, durations.Select("Code = " + keptDuration)[0]["DayPrice"]);
        Assert.Equal(700, durations.Select("CarKindId = 3")[0]["MounthPrice"]);
    }

    [Fact]
    public void DurationRowsAreSavedOneByOneAndReadPerCarKind()
    {
        int roll = NewRoll();
        int car = AddDuration(roll, 1, 100);
        int truck = AddDuration(roll, 2, 300);

        Assert.Equal(new[] { car }, Codes(fl.CheckValidDiuratin_carkind(roll, 1)));
        // Editing car's own row finds nothing to clash with, while editing truck's row finds car's
        // row for kind 1.
        Assert.Equal(0, fl.CheckValidDiuratin_carkindEdit(roll, 1, car).Rows.Count);
        Assert.Equal(new[] { car }, Codes(fl.CheckValidDiuratin_carkindEdit(roll, 1, truck)));
        Assert.True(fl.check_roll4kind_Diuration(roll, 2));
        Assert.False(fl.check_roll4kind_Diuration(roll, 3));
        // Roll_Diutarion_Cal gives the rule's duration prices for one car kind.
        Assert.Equal(100, fl.Roll_Diutarion_Cal(roll, 1).Rows[0]["DayPrice"]);
        // Nothing uses the rule yet, so the usage check is false.
        Assert.False(fl.Check_RollDetailUsage(roll, 1));

        var duration = new RollDuration { Code = truck, RollId = roll, CarKindId = 2, DayPrice = 350, WeekPrice = 2000, MounthPrice = 7000 };
        Assert.True(fl.Insert_Update_Delete_RollDiuration(duration, "update", ref truck));
        Assert.Equal(7000, fl.Roll_Diutarion_Cal(roll, 2).Rows[0]["MounthPrice"]);
        // After the delete the rule has no duration row left for kind 2.
        Assert.True(fl.Insert_Update_Delete_RollDiuration(duration, "delete", ref truck));
        Assert.False(fl.check_roll4kind_Diuration(roll, 2));
    }

    [Fact]
    public void CarKindsOfARuleAndOfACustomersRulesAndWhatUsesTheRule()
    {
        // Fresh car kinds keep the kind lists free of rows from other tests.
        int roll = NewRoll(), priced = NewCarKind(), subscribed = NewCarKind(), other = NewCarKind();
        AddPrice(roll, priced, "00:00", "23:59", 100);
        AddDuration(roll, subscribed, 500);
        AddDuration(NewRoll(), other, 500);
        // The rule's kinds come from both its price and its duration rows, while the third kind,
        // on another rule, is left out; the order is not fixed, so both sides are sorted.
        Assert.Equal(new[] { priced, subscribed }.OrderBy(k => k), Codes(fl.return_carkind_4Roll(roll)).OrderBy(k => k));

        int customer = 0, car = 0, subscription = 0;
        // The customer's code comes back through ref, and the car and subscription rows then refer
        // to it.
        Assert.True(fl.Insert_Update_Delete_Customer(new Customer { PresonName = "C" + Unique() }, "insert", ref customer));
        Assert.True(fl.Insert_Update_Delete_CarPrInfo(new CarPrInfo { PelakNo = Unique(), CustomerId = customer, CarKindId = other, Enabled = true }, "insert", ref car));
        // Select_RollFromKartDateRoll turns true once a subscription names the rule.
        Assert.False(fl.Select_RollFromKartDateRoll(roll));
        var kartDateRoll = new KartDateRoll { KartId = Unique().Substring(0, 8), Begindate = "1403/01/01", EndDate = "1403/12/29", CustomerId = customer, RollId = roll, Enabled = true };
        Assert.True(fl.Insert_Update_Delete_KartDateRoll(kartDateRoll, "insert", ref subscription));
        Assert.True(fl.Select_RollFromKartDateRoll(roll));
        // return_carkind_Roll reaches the rule through the customer's subscription and lists that
        // rule's car kinds.
        Assert.Equal(new[] { priced, subscribed }.OrderBy(k => k), Codes(fl.return_carkind_Roll(customer)).OrderBy(k => k));

        // The subscribed kind counts as used only once the customer's own car kind is set to it by
        // update_carkind_customer.
        Assert.False(fl.Check_RollDetailUsage(roll, subscribed));
        fl.update_carkind_customer(customer, subscribed);
        // The customer's CarKindId is checked directly and through the customer's car info.
        Assert.Equal(subscribed, SqlInt("SELECT CarKindId FROM tbl_customer WHERE Code = @c", "@c", customer));
        Assert.Equal(subscribed, fl.Display_carperinfo_4customer(customer).Rows[0]["CarkindId"]);
        Assert.True(fl.Check_RollDetailUsage(roll, subscribed));

        // A visitor's car of the priced kind enters under the rule.
        int visitor = 0, entry = 0;
        // The visitor's car has no customer, only a car kind.
        Assert.True(fl.Insert_Update_Delete_CarPrInfo(new CarPrInfo { PelakNo = Unique(), CarKindId = priced, Enabled = true }, "insert", ref visitor));
        Assert.False(fl.Select_RollFromIOINFO(roll));
        Assert.False(fl.Check_RollDetailUsage(roll, priced));
        var io = new IOInfo { EnterDate = "1403/05/01", EnterTime = "08:30", CarPrInfoId = visitor, RollId = roll };
        // Entering under the rule makes Select_RollFromIOINFO and the usage check for the priced
        // kind true.
        Assert.True(fl.Insert_Update_Delete_IoInfoIn(io, "insert", ref entry));
        Assert.True(fl.Select_RollFromIOINFO(roll));
        Assert.True(fl.Check_RollDetailUsage(roll, priced));
    }
}
