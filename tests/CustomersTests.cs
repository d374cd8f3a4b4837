/*
 * Integration tests that drive customers, their cars, cards, subscriptions and the stolen-car list
 * through FL_Main on the live database. The helpers build on each other. NewCustomer returns a
 * customer code and NewCar attaches a plate to that customer. NewKart creates a card open from
 * 1403/01/01 to 1403/12/29 between 08:00 and 20:00. Subscribe ties that card to a customer for a
 * date range and returns the subscription code that later calls look up, update or exclude. Dates
 * pass as yyyy/MM/dd text and times as HH:mm text.
 */
using System;
using System.Data;
using System.Linq;
using CommonLayer;
using CommonLayer.Classes.Car;
using CommonLayer.Classes.Customer;
using CommonLayer.Classes.Kart;
using CommonLayer.Classes.Roll;
using CommonLayer.Variables;
using FacadeLayer;
using Xunit;

public class CustomersTests
{
    private readonly FL_Main fl = new FL_Main();

    private static string Unique(int length = 12)
    {
        // Takes the first length characters of a dashless Guid, so length may be at most 32.
        return Guid.NewGuid().ToString("N").Substring(0, length);
    }

    private int NewCustomer(string name, string family)
    {
        int code = 0;
        // The ref argument receives the new customer's code, which the test requires to be
        // positive.
        Assert.True(fl.Insert_Update_Delete_Customer(new Customer { PresonName = name, PersonFalimy = family }, "insert", ref code));
        Assert.True(code > 0);
        return code;
    }

    private CarPrInfo NewCar(int customerId, bool isDefault = false)
    {
        var car = new CarPrInfo { PelakNo = Unique(6), PelakSerial = "B", CityId = 11, CustomerId = customerId,
            Enabled = true, Default = isDefault, InCus = 1, NewPelakPattern = Unique(), ValidPlate = true };
        int code = 0;
        Assert.True(fl.Insert_Update_Delete_CarPrInfo(car, "insert", ref code));
        // The facade returns the code through ref, so it is copied onto the object for later
        // updates and deletes.
        car.Code = code;
        return car;
    }

    /// <summary>
    /// A card valid 1403/01/01 to 1403/12/29 from 08:00 to 20:00; gives its stored (padded) code.
    /// </summary>
    private string NewKart()
    {
        var kart = new Kart { Code = Unique(7), BeginDate = "1403/01/01", EndDate = "1403/12/29",
            InterBegintime = "08:00", InterEndTime = "20:00", Enabled = true };
        Assert.True(fl.Insert_Update_Delete_Kart(kart, "insert"));
        // Insert_Update_Delete_Kart takes no ref code, so the stored form is built here: the
        // seven-character code plus a leading 0 gives the eight characters the card tests check.
        return "0" + kart.Code;
    }

    private int Subscribe(string kartId, int customerId, string begin, string end)
    {
        int code = 0;
        // TotalValue and RemainValue both start at 100, so the later RemainValue update to 40 is a
        // visible change.
        var krd = new KartDateRoll { KartId = kartId, Begindate = begin, EndDate = end, TotalValue = 100,
            RemainValue = 100, CustomerId = customerId, RollId = 1, Enabled = true };
        Assert.True(fl.Insert_Update_Delete_KartDateRoll(krd, "insert", ref code));
        Assert.True(code > 0);
        return code;
    }

    [Fact]
    public void CustomersAreSavedInShortAndFullFormAndFoundByPlate()
    {
        string name = Unique(), family = Unique();
        int code = NewCustomer(name, family);
        // check_nameCust_key is false when another customer has this name and family, and true
        // when the only match is the code passed in; passing 0 therefore counts every customer.
        Assert.False(fl.check_nameCust_key(name, family, 0));
        Assert.True(fl.check_nameCust_key(name, family, code));

        var car = NewCar(code);
        // GetCustomerByPlate returns name and family joined by one space.
        Assert.Equal(name + " " + family, fl.GetCustomerByPlate(car.NewPelakPattern));
        Assert.Equal(car.Code, (int)fl.Check_Use_Carprinfo(code).Rows[0]["Code"]);

        int sum = fl.GetAllMemberReservecPlaceSum();
        var full = new Customer { Code = code, PresonName = "N" + name, PersonFalimy = family, ReservedPlace = 3, ParkingPos = "A1" };
        int unused = 0;
        // The full-form save also writes ReservedPlace, adding 3 to the sum of reserved places.
        Assert.True(fl.insert_update_dalete_Customer(full, "update", ref unused));
        Assert.Equal("N" + name + " " + family, fl.GetCustomerByPlate(car.NewPelakPattern));
        Assert.Equal(sum + 3, fl.GetAllMemberReservecPlaceSum());

        int fullCode = 0;
        Assert.True(fl.insert_update_dalete_Customer(full, "insert", ref fullCode));
        // Inserting the same full object again makes a second customer with a higher code and
        // three more places, giving sum + 6.
        Assert.True(fullCode > code);
        Assert.Equal(sum + 6, fl.GetAllMemberReservecPlaceSum());

        Assert.True(fl.Insert_Update_Delete_Customer(new Customer { Code = code, PresonName = name, PersonFalimy = family }, "update", ref unused));
        Assert.Equal(name + " " + family, fl.GetCustomerByPlate(car.NewPelakPattern));
        Assert.True(fl.insert_update_dalete_Customer(new Customer { Code = fullCode }, "delete", ref unused));
        Assert.True(fl.Insert_Update_Delete_Customer(new Customer { Code = code }, "delete", ref unused));
        Assert.Equal(sum, fl.GetAllMemberReservecPlaceSum());
        // With the owner deleted, the plate lookup returns the fixed text shown instead of a name.
        Assert.Equal("تعریف نشده", fl.GetCustomerByPlate(car.NewPelakPattern));
    }

    [Fact]
    public void CarsAreSavedCheckedListedAndMoveTheDefault()
    {
        int customer = NewCustomer(Unique(), Unique());
        CarPrInfo first = NewCar(customer, true), second = NewCar(customer);
        Assert.True(fl.Select_CarPrInfo(first.Code));
        Assert.Equal(first.Code, fl.IsExistsPlate(first.NewPelakPattern));
        Assert.Equal(0, fl.IsExistsPlate(Unique()));
        // Same rule as the name check: false while another car has this plate, and true when the
        // code passed in excludes the only match.
        Assert.False(fl.check_carprInfo_PelakLey(first.PelakNo, first.CityId, first.PelakSerial, 0));
        Assert.True(fl.check_carprInfo_PelakLey(first.PelakNo, first.CityId, first.PelakSerial, first.Code));

        Assert.Equal(2, fl.Check_CarPrinfo_who(customer).Rows.Count);
        var shown = fl.Display_carperinfo_4customer(customer);
        // Cars come back in insertion order, with the city name joined in as CityName.
        Assert.Equal(new[] { first.Code, second.Code }, shown.Rows.Cast<DataRow>().Select(r => (int)r["Code"]));
        Assert.True(shown.Columns.Contains("CityName"));
        Assert.Equal(first.Code, (int)fl.Display_CarPrinfo_ChangPlak_Isuser(first.Code).Rows[0]["Code"]);

        fl.Update_Carprinfo_defaultAllFalse(customer);
        Assert.All(fl.Check_CarPrinfo_who(customer).Rows.Cast<DataRow>(), r => Assert.False((bool)r["Default"]));
        fl.Update_Defult_carprinfo_yes(customer);
        // After all flags are cleared, Update_Defult_carprinfo_yes marks the first car in that
        // order as default again.
        Assert.Equal(new[] { true, false }, fl.Check_CarPrinfo_who(customer).Rows.Cast<DataRow>().Select(r => (bool)r["Default"]));

        second.NewPelakPattern = Unique();
        int unused = 0;
        Assert.True(fl.Insert_Update_Delete_CarPrInfo(second, "update", ref unused));
        Assert.Equal(second.Code, fl.IsExistsPlate(second.NewPelakPattern));
        Assert.True(fl.Delete_CarPrInfo(second.Code));
        Assert.True(fl.Insert_Update_Delete_CarPrInfo(first, "delete", ref unused));
        Assert.False(fl.Select_CarPrInfo(first.Code));
        Assert.Empty(fl.Check_CarPrinfo_who(customer).Rows);
    }

    [Fact]
    public void CardsArePaddedListedAndValidInTheirHours()
    {
        string kart = NewKart();
        Assert.Equal(8, kart.Length);
        Assert.True(fl.Select_Kart(kart));
        Assert.Single(fl.checkkartno(kart).Rows);
        Assert.Contains(fl.DisplayAllKart().Rows.Cast<DataRow>(), r => r["Code"].ToString() == kart);
        // Fill_left_str trims the spaces and pads on the left with 0 to 8 characters, so a
        // seven-character code wrapped in spaces becomes the stored eight-character code.
        Assert.Equal(kart, fl.Fill_left_str(" " + kart.Substring(1) + " ", 8, "0"));

        Assert.True(fl.Check_Vali_KartTime_now(kart, "10:00", "1403/05/01"));
        Assert.False(fl.Check_Vali_KartTime_now(kart, "21:00", "1403/05/01"));
        Assert.False(fl.Check_Vali_KartTime_now(kart, "10:00", "1404/01/01"));
        // CL_Variable.DefaultCardId passes whatever time and date are given.
        Assert.True(fl.Check_Vali_KartTime_now(CL_Variable.DefaultCardId, "23:00", "1300/01/01"));

        var off = new Kart { Code = kart, BeginDate = "1403/01/01", EndDate = "1403/12/29", InterBegintime = "08:00", InterEndTime = "20:00" };
        // Enabled is left false in this object, so the update disables the card and a time inside
        // its hours no longer passes.
        Assert.True(fl.Insert_Update_Delete_Kart(off, "update"));
        Assert.False(fl.Check_Vali_KartTime_now(kart, "10:00", "1403/05/01"));
        Assert.True(fl.Delete_Kart(kart));
        Assert.False(fl.Select_Kart(kart));
    }

    [Fact]
    public void SubscriptionsTieACardToACustomerForAPeriod()
    {
        int customer = NewCustomer(Unique(), Unique());
        var car = NewCar(customer, true);
        string kart = NewKart();
        // Check_Vali_Kartdate accepts a range inside the card's dates and refuses one that ends
        // after 1403/12/29.
        Assert.True(fl.Check_Vali_Kartdate(kart, "1403/02/01", "1403/03/31"));
        Assert.False(fl.Check_Vali_Kartdate(kart, "1403/02/01", "1404/01/15"));

        int code = Subscribe(kart, customer, "1403/02/01", "1403/03/31");
        // Check_kartdateroll_JustUser returns the customer in its Code column, while
        // Check_kartdateroll_who returns the subscription code; a date after the range gives no
        // row.
        Assert.Equal(customer, (int)fl.Check_kartdateroll_JustUser(kart, "1403/02/15").Rows[0]["Code"]);
        Assert.Equal(code, (int)fl.Check_kartdateroll_who(kart, "1403/02/15", "sp_Check_kartdateroll_who").Rows[0]["Code"]);
        Assert.Empty(fl.Check_kartdateroll_who(kart, "1403/04/01", "sp_Check_kartdateroll_who").Rows);
        Assert.Equal(customer, (int)fl.Check_isCustomer(kart, "sp_Check_isCustomer").Rows[0]["Code"]);
        Assert.Equal(customer.ToString(), fl.InsertCarPrInfoCustId(kart));
        // The card is found from the plate of the customer's default car, and that plate is found
        // again from the card.
        Assert.Equal(kart, fl.GetCardByPlate(car.NewPelakPattern));
        Assert.Equal(car.NewPelakPattern, fl.GetPlateByCard(kart).Rows[0]["NewPelakPattern"]);

        Assert.True(fl.Update_KartDateRoll_RemainValue(code, 40));
        Assert.Equal(40, (int)fl.Check_kartdateroll_infocust(customer).Rows[0]["RemainValue"]);
        Assert.True(fl.Delete_KartDateRoll(code));
        Assert.Empty(fl.Check_kartdateroll_infocust(customer).Rows);
    }

    [Fact]
    public void StolenCarsAreListedByPlate()
    {
        var car = new CarPrInfo { PelakNo = Unique(6), PelakSerial = "J", CityId = 22 };
        // Check_Stolencar is true while the plate is not listed and false once it is.
        Assert.True(fl.Check_Stolencar(car));
        var stolen = new StolenCarInfo { PelakNo = car.PelakNo, Serial = car.PelakSerial, CityId = car.CityId, Description = "x" };
        Assert.True(fl.Insert_Update_Delete_StolenCar(stolen, "insert"));
        Assert.False(fl.Check_Stolencar(car));

        var p = new SqlParamStruct().GetInstance(3);
        p[0].Name = "@PelakNo"; p[0].Value = car.PelakNo;
        p[1].Name = "@PelakSerial"; p[1].Value = car.PelakSerial;
        p[2].Name = "@CityId"; p[2].Value = car.CityId;
        stolen.Code = (int)fl.Fill("sp_Check_StolenCar", p).Rows[0]["Code"];
        // Changing CityId moves the listing, so the original plate passes again; after the delete
        // the new city passes too.
        stolen.CityId = 23;
        Assert.True(fl.Insert_Update_Delete_StolenCar(stolen, "update"));
        Assert.True(fl.Check_Stolencar(car));
        Assert.True(fl.Insert_Update_Delete_StolenCar(stolen, "delete"));
        car.CityId = 23;
        Assert.True(fl.Check_Stolencar(car));
    }

    [Fact]
    public void KartDate4ElseRejectsTouchingAndOverlappingPeriods()
    {
        string kart = NewKart();
        int customer = NewCustomer(Unique(), Unique());
        int code = Subscribe(kart, customer, "1403/02/01", "1403/02/10");
        // A period that only touches the existing 02/01 to 02/10 range on an end day counts as
        // overlapping, as does one inside it.
        Assert.False(fl.Check_KartDate_4Else("1403/02/10", "1403/02/15", kart, 0));
        Assert.False(fl.Check_KartDate_4Else("1403/01/20", "1403/02/01", kart, 0));
        Assert.False(fl.Check_KartDate_4Else("1403/02/03", "1403/02/05", kart, 0));
        Assert.True(fl.Check_KartDate_4Else("1403/02/11", "1403/02/15", kart, 0));
        // Passing the subscription's own code leaves it out of the check, so a range inside it
        // passes.
        Assert.True(fl.Check_KartDate_4Else("1403/02/03", "1403/02/05", kart, code));
    }

    [Fact]
    public void CheckIndexKartIsTrueOnlyForACardNoCustomerHas()
    {
        string kart = NewKart();
        // True for a card with no subscription, false once one exists, and false for
        // CL_Variable.DefaultCardId.
        Assert.True(fl.CheckIndexKart(kart));
        Subscribe(kart, NewCustomer(Unique(), Unique()), "1403/01/01", "1403/01/31");
        Assert.False(fl.CheckIndexKart(kart));
        Assert.False(fl.CheckIndexKart(CL_Variable.DefaultCardId));
    }
}
