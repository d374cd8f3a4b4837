/*
 * Tests the lot's traffic records through FL_Main: entries keyed by card and lane, their exit
 * details, administrator edits, guests, tag read errors, lane setup and member cards. Entry builds
 * a full entry record, Enter saves it and returns the new code, and Record reads back the single
 * row for a card. Every test uses fresh random cards and lanes, so lookups on the shared database
 * touch only its own rows. Tests that read large codes first raise the table's auto-increment, and
 * counts of cars inside are compared before and after.
 */
using System;
using System.Data;
using System.Linq;
using CommonLayer.Classes;
using CommonLayer.Classes.Car;
using CommonLayer.Classes.Clock;
using CommonLayer.Classes.Customer;
using CommonLayer.Classes.Kart;
using CommonLayer.Variables;
using FacadeLayer;
using MySqlConnector;
using Xunit;

public class TrafficTests
{
    private readonly FL_Main fl = new FL_Main();

    /// <summary>
    /// Eight hex digits of a GUID serve as a card or plate that no other test uses.
    /// </summary>
    private static string NewCard() { return Guid.NewGuid().ToString("N").Substring(0, 8); }

    private static IOInfo Entry(string card, int lane)
    {
        // Every entry has the same day and time and carries a three-byte picture that the tests
        // read back.
        return new IOInfo
        {
            ComIp = "127.0.0.1", ClockNo = lane, EnterDate = "1403/05/01", EnterTime = "08:30", KartId = card,
            UserIdIn = 1, RollId = 1, DoorIn = 1, CanExit = true, Description = "entry", CarPic = new byte[] { 1, 2, 3 }
        };
    }

    private int Enter(IOInfo io)
    {
        int code = 0;
        Assert.True(fl.Insert_Update_Delete_IoInfoIn(io, "insert", ref code));
        // A positive code means the insert returned the new row's key through ref.
        Assert.True(code > 0);
        return code;
    }

    /// <summary>
    /// Codes pass 32767 within a lot's first months.
    /// </summary>
    private static void RaiseCodes(string table)
    {
        // Sets the table's next auto-increment value to 40000, or leaves it higher if rows already
        // go past that, so later inserts get codes above that mark.
        using (var cn = new MySqlConnection(CL_Variable.ConnectionString))
        using (var cmd = new MySqlCommand("ALTER TABLE " + table + " AUTO_INCREMENT = 40000", cn))
        {
            cn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    private DataRow Record(string card)
    {
        // Single fails the test unless the card has exactly one record.
        return fl.GetIOInfoByCard(card).Rows.Cast<DataRow>().Single();
    }

    [Fact]
    public void EntryIsStoredAndChecked()
    {
        string card = NewCard();
        // A random lane in a high range starts with no records, and Check_Io_Clock reports 0
        // before the entry and 1 after.
        int lane = Random.Shared.Next(100000, 900000);
        Assert.Equal(0, fl.Check_Io_Clock(lane));
        int code = Enter(Entry(card, lane));
        var row = Record(card);
        Assert.Equal(lane, (int)row["ClockNo"]);
        Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])row["CarPic"]);
        Assert.Equal(1, fl.Check_Io_Clock(lane));

        // The picture and the car info id are each changed on their own by the record code.
        Assert.True(fl.Update_IoInfo_Pic(code, new byte[] { 9 }));
        Assert.True(fl.UpdateCarPrInfoCode(code, 77));
        row = Record(card);
        Assert.Equal(new byte[] { 9 }, (byte[])row["CarPic"]);
        Assert.Equal(77, (int)row["CarPrInfoId"]);

        // The open entry overlaps a later span of the same day unless it is the record being checked.
        Assert.Equal(1, fl.check_IOInthisTime("1403/05/01", "1403/05/01", "09:00", "10:00", card, 0));
        Assert.Equal(0, fl.check_IOInthisTime("1403/05/01", "1403/05/01", "09:00", "10:00", card, code));
        Assert.Equal(0, fl.check_IOInthisTime("1403/04/01", "1403/04/01", "09:00", "10:00", card, 0));
        // TrueTime pads the hour and the minute to two digits each, so 9:5 becomes 09:05.
        Assert.Equal("09:05", fl.TrueTime("9:5"));

        // The variant without a picture inserts, updates and deletes too.
        string card1 = NewCard();
        var io = Entry(card1, lane);
        int code1 = 0;
        // The variant without a picture leaves the CarPic column as DBNull.
        Assert.True(fl.Insert_Update_Delete_IoInfoIn1(io, "insert", ref code1));
        Assert.Equal(DBNull.Value, Record(card1)["CarPic"]);
        io.Code = code1;
        io.Description = "edited";
        Assert.True(fl.Insert_Update_Delete_IoInfoIn1(io, "update", ref code1));
        Assert.Equal("edited", Record(card1)["Description"]);
        Assert.True(fl.Insert_Update_Delete_IoInfoIn1(io, "delete", ref code1));
        Assert.Empty(fl.GetIOInfoByCard(card1).Rows);
    }

    [Fact]
    public void ExitCompletesTheOpenEntry()
    {
        // Raised codes make the (int) reads of Code below carry values above 40000.
        RaiseCodes("tbl_ioinfo");
        string card = NewCard();
        // The counts of cars inside come back as strings and are parsed to compare before and
        // after.
        int before = int.Parse(fl.ReturnCountCarIn());
        int beforeNotReserved = int.Parse(fl.ReturnCountCarInNotReserved());
        // Check_Kart_Out is true while the card has no open entry and false while its car is
        // inside.
        Assert.True(fl.Check_Kart_Out(card, 0));
        int code = Enter(Entry(card, 5));
        Assert.False(fl.Check_Kart_Out(card, 0));
        Assert.Equal(before + 1, int.Parse(fl.ReturnCountCarIn()));
        Assert.Equal(beforeNotReserved + 1, int.Parse(fl.ReturnCountCarInNotReserved()));
        // Several lookups, by card alone or by card with date and time, all find the same open
        // entry.
        Assert.Equal(code, fl.Update_Kart_Out_setToOut(card, 0));
        Assert.Equal(code, fl.FindInterForOut(card));
        Assert.Equal("08:30", fl.FindDateTimeInter(code).Rows[0]["EnterTime"]);
        Assert.Equal(code, fl.GetIOInfoCode(card, "1403/05/01", "08:30"));
        Assert.Equal(code, (int)fl.GetCardExitInfo(card, "1403/05/01", "08:30").Rows[0]["Code"]);
        Assert.Equal(code, (int)fl.IoInfoOut_KartnoNoPlate(card).Rows[0]["Code"]);
        Assert.Equal(new byte[] { 1, 2, 3 }, fl.Get_IOInfoPics(code)[0]);

        // The record gets TotalPrice 5000, StopTime 90 from the string "90" and ExitTime 10:00,
        // and the exit picture goes in the second picture slot.
        Assert.True(fl.Update_IoInfo_CarOut(0, code, 5000, "90", "10:00", "1403/05/01", true, 2, 3, new byte[] { 7, 8 }));
        var row = Record(card);
        Assert.Equal(5000, (int)row["TotalPrice"]);
        Assert.Equal(90, (int)row["StopTime"]);
        Assert.Equal("10:00", row["ExitTime"]);
        // Get_IOInfoPics returns the entry picture first and the exit picture second.
        var pics = fl.Get_IOInfoPics(code);
        Assert.Equal(new byte[] { 1, 2, 3 }, pics[0]);
        Assert.Equal(new byte[] { 7, 8 }, pics[1]);
        Assert.True(fl.Check_Kart_Out(card, 0));
        // After the exit the counts drop back, and the open-entry lookups return 0 or no rows.
        Assert.Equal(before, int.Parse(fl.ReturnCountCarIn()));
        Assert.Equal(beforeNotReserved, int.Parse(fl.ReturnCountCarInNotReserved()));
        Assert.Equal(0, fl.Update_Kart_Out_setToOut(card, 0));
        Assert.Equal(0, fl.FindInterForOut(card));
        Assert.Empty(fl.IoInfoOut_KartnoNoPlate(card).Rows);

        // Marked out without exit details, then given them without a picture.
        string card2 = NewCard();
        int code2 = Enter(Entry(card2, 5));
        // Update_SetToOut closes the entry without exit details; the overload without a picture
        // fills them in afterwards.
        Assert.True(fl.Update_SetToOut(code2));
        Assert.True(fl.Check_Kart_Out(card2, 0));
        Assert.True(fl.Update_IoInfo_CarOut(0, code2, 3000, "60", "09:30", "1403/05/01", true, 2, 3));
        Assert.Equal(3000, (int)Record(card2)["TotalPrice"]);
        // With no exit picture saved, the second slot reads as a single zero byte rather than
        // null.
        Assert.Equal(new byte[1], fl.Get_IOInfoPics(code2)[1]);

        // Only the result of IOInfoTempInsert is checked.
        Assert.True(fl.IOInfoTempInsert(NewCard(), "1403/05/01", "10:00", 1000, 3, 5, new byte[] { 4 }));
    }

    [Fact]
    public void AdministratorEditsAndDeletesRecords()
    {
        string card = NewCard();
        int lane = Random.Shared.Next(100000, 900000), newLane = lane + 1;
        var io = Entry(card, lane);
        // The chained assignment also puts the new code on the object, which the editadmin action
        // uses.
        int code = io.Code = Enter(io);
        io.Description = "by admin";
        // The editadmin action changes the fields while keeping the stored picture.
        Assert.True(fl.Insert_Update_Delete_IoInfoIn(io, "editadmin", ref code));
        var row = Record(card);
        Assert.Equal("by admin", row["Description"]);
        Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])row["CarPic"]);

        // The second and third arguments become EnterTime and ExitTime, the next two EnterDate and
        // ExitDate, then DoorIn and DoorOut; the first is not checked.
        Assert.True(fl.Update_IoRecord("12:00", "07:15", "09:45", "1403/05/02", "1403/05/03", 4, 6, code));
        row = Record(card);
        Assert.Equal(new object[] { "1403/05/02", "07:15", "1403/05/03", "09:45", 4, 6 },
            new[] { row["EnterDate"], row["EnterTime"], row["ExitDate"], row["ExitTime"], row["DoorIn"], row["DoorOut"] });

        // Moves the lane's records to another lane number, both given as strings.
        fl.Update_IOInfoClockID(lane.ToString(), newLane.ToString());
        Assert.Equal(0, fl.Check_Io_Clock(lane));
        Assert.Equal(newLane, (int)Record(card)["ClockNo"]);

        Assert.True(fl.Delete_IoRecord(code));
        Assert.Empty(fl.GetIOInfoByCard(card).Rows);
    }

    [Fact]
    public void GuestsAreListedUntilTheyLeave()
    {
        string title = "guest " + Guid.NewGuid();
        // A guest stays on the input list until its exit time is set by ID.
        Assert.True(fl.Insert_GuestInput("1403/05/01", "08:00", title));
        var guest = fl.Get_InputGuestList().Rows.Cast<DataRow>().Single(r => (string)r["Title"] == title);
        Assert.Equal("08:00", guest["InTime"]);
        Assert.True(fl.Update_GuestOutput("1403/05/01", "09:00", (int)guest["ID"]));
        Assert.DoesNotContain(fl.Get_InputGuestList().Rows.Cast<DataRow>(), r => (string)r["Title"] == title);
    }

    [Fact]
    public void TagReadErrorsAreLoggedAndListedByDate()
    {
        string tag = NewCard();
        // The error row keeps the message with the tag's id, date and time, and Get_ErrorLogs
        // filters it by a date range.
        Assert.True(fl.Insert_ErroLog("no answer", new TagRecord { TagId = tag, TagDate = "1403/05/10", TagTime = "08:00" }));
        var log = fl.Get_ErrorLogs("1403/05/09", "1403/05/11").Rows.Cast<DataRow>().Single(r => (string)r["TagId"] == tag);
        Assert.Equal("no answer", log["Message"]);
        Assert.Equal("*********", log["Plate"]);
        // A range that starts after the tag's date leaves the row out.
        Assert.DoesNotContain(fl.Get_ErrorLogs("1403/05/11", "1403/05/12").Rows.Cast<DataRow>(), r => (string)r["TagId"] == tag);
    }

    [Fact]
    public void LaneGivesItsOutKindAndTariff()
    {
        int clockId = Random.Shared.Next(100000, 900000);
        var clock = new ClockBase { Id = clockId };
        // A lane is built as a clock with one TRT entry, and InsertClockTRT returns the lane's
        // code.
        clock.TRTs.Add(new ClockTRT { TRT = 1, TRTName = "lane", IsActive = true, CostType = 0, AllowedCarType = 0 });
        int lane = fl.InsertClockTRT(clock);
        Assert.True(lane > 0);
        // The out kind 2 and the minimum rule id "7" given as text are read back as numbers.
        Assert.True(fl.Update_Clock(lane.ToString(), "gate", 0, 2, "7"));
        Assert.Equal(2, fl.check_OutKind(lane));
        Assert.Equal(7, fl.return_minRollId(lane));
        // The TRT is deleted by the clock Id and the TRT number, not by the returned lane code.
        Assert.True(fl.Delete_ClockTRT(clockId, 1));
    }

    [Fact]
    public void MemberCardFindsItsCarAndPlate()
    {
        RaiseCodes("tbl_carprinfo");
        string card = NewCard(), plate = NewCard();
        int oldHolder = 0, oldCar = 0, customer = 0, car = 0, subscription = 0;
        Assert.True(fl.Insert_Update_Delete_Kart(new Kart { Code = card, BeginDate = "1403/01/01", EndDate = "1403/12/29", Enabled = true, Reserved = true }, "insert"));
        // The card's old, disabled subscription belongs to another customer, whose car is a default one.
        Assert.True(fl.Insert_Update_Delete_Customer(new Customer { PresonName = "old holder" }, "insert", ref oldHolder));
        Assert.True(fl.Insert_Update_Delete_CarPrInfo(new CarPrInfo { PelakNo = "11", CustomerId = oldHolder, Enabled = true, Default = true, ValidPlate = true }, "insert", ref oldCar));
        Assert.True(fl.Insert_Update_Delete_KartDateRoll(new KartDateRoll { KartId = card, Begindate = "1402/01/01", EndDate = "1402/12/29", CustomerId = oldHolder, Enabled = false }, "insert", ref subscription));
        // Traffic finds the member's car by its plate pattern, as the customer calls do.
        Assert.True(fl.Insert_Update_Delete_Customer(new Customer { PresonName = "member", PersonFalimy = plate }, "insert", ref customer));
        Assert.True(fl.Insert_Update_Delete_CarPrInfo(new CarPrInfo { PelakNo = "12", NewPelakPattern = plate, CustomerId = customer, Enabled = true, ValidPlate = true }, "insert", ref car));
        Assert.True(fl.Insert_Update_Delete_KartDateRoll(new KartDateRoll { KartId = card, Begindate = "1403/01/01", EndDate = "1403/12/29", CustomerId = customer, Enabled = true }, "insert", ref subscription));

        // File_CarPrinf finds the car of the card's enabled subscription, not the old holder's
        // default car.
        Assert.Equal(car, fl.File_CarPrinf(card));
        // Check_MemberPlate is false for a card with a member subscription and true for an unknown
        // card.
        Assert.False(fl.Check_MemberPlate(card));
        Assert.True(fl.Check_MemberPlate(NewCard()));
        // Check_Kart_OutByPlate is true while no open entry carries this plate.
        Assert.True(fl.Check_Kart_OutByPlate(plate, 0));

        int inside = int.Parse(fl.ReturnCountCarIn()), notReserved = int.Parse(fl.ReturnCountCarInNotReserved());
        var io = Entry(card, 5);
        io.CarPrInfoId = car;
        int code = Enter(io);
        Assert.Equal(inside + 1, int.Parse(fl.ReturnCountCarIn()));
        // The card is reserved, so its entry raises the inside count but not the not-reserved
        // count.
        Assert.Equal(notReserved, int.Parse(fl.ReturnCountCarInNotReserved()));
        Assert.False(fl.Check_Kart_OutByPlate(plate, 0));
        // IoInfoOut_Kartno needs the card together with its matching plate; any other plate finds
        // nothing.
        Assert.Equal(code, (int)fl.IoInfoOut_Kartno(card, plate).Rows[0]["Code"]);
        Assert.Empty(fl.IoInfoOut_Kartno(card, NewCard()).Rows);
        Assert.Equal(code, (int)fl.GetIOInfoByPlate(plate).Rows[0]["Code"]);
        // ioinfo_changpelak finds the open entry by the car's code.
        Assert.Equal(code, (int)fl.ioinfo_changpelak(car).Rows[0]["Code"]);
        Assert.True(fl.Delete_IoRecord(code));
    }
}
