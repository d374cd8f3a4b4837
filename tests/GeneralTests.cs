/*
 * Checks that the facade's server clock agrees with the local clock, and that its date and its
 * Persian date name the same day.
 */
using System;
using System.Globalization;
using FacadeLayer;
using Xunit;

// The tests share one database.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GeneralTests
{
    [Fact]
    public void ServerDateTimeAndPersianDateComeFromTheServer()
    {
        var now = FL_Main.GetServerDateTime();
        Assert.True((now - DateTime.Now).Duration() < TimeSpan.FromMinutes(1));
        Assert.Equal(now.Date, new FL_Main().GetServerDate().Date);

        // The Persian date string splits on '/' into year, month and day, which PersianCalendar
        // turns back into a Gregorian date to compare.
        var farsi = FL_Main.GetServerDateFarsi().Split('/');
        var pc = new PersianCalendar();
        Assert.Equal(now.Date, pc.ToDateTime(int.Parse(farsi[0]), int.Parse(farsi[1]), int.Parse(farsi[2]), 0, 0, 0, 0));
    }
}
