// A gate operator's round through the facade: log in, let a car in, count the cars inside,
// let it out with its price, and read back both pictures.
using System;
using System.IO;
using CommonLayer.Classes;
using CommonLayer.UserAccount;
using CommonLayer.Variables;
using FacadeLayer;

// FL_Main is built here for its instance methods; AddUser, Login and the server date and time
// calls are static and need no instance.
var fl = new FL_Main();

// The tick count is appended so that each run registers a username not used before.
var user = new CL_UserAccount { Username = "operator" + DateTime.Now.Ticks, Password = "secret" };
Console.WriteLine($"AddUser {user.Username}: {FL_Main.AddUser(user, Path.GetTempPath())}");
// Interpolation holes are evaluated left to right, so Login runs before CL_Variable.MainUser.Id is
// read.
Console.WriteLine($"Login: {FL_Main.Login(user)} (user id {CL_Variable.MainUser.Id})");
// Id is a long, but IOInfo's user fields and the exit call take an int, hence the cast.
int userId = (int)CL_Variable.MainUser.Id;

// The remainder keeps the last eight digits of the tick count, and "D8" pads them with zeros. For
// example, ticks ending in 00012345 give "00012345", so the card is always eight characters long.
string card = (DateTime.Now.Ticks % 100000000).ToString("D8");
string date = FL_Main.GetServerDateFarsi();
var entry = new IOInfo
{
    ClockNo = 1, DoorIn = 1, KartId = card, EnterDate = date, EnterTime = FL_Main.GetServerDateTime().ToString("HH:mm"),
    UserIdIn = userId, CanExit = true, CarPic = new byte[] { 0xFF, 0xD8, 0x01, 0xFF, 0xD9 }
};
// The insert fills code with the new record's key through ref, and the picture read at the end
// uses it.
int code = 0;
Console.WriteLine($"Entry of card {card} at {entry.EnterDate} {entry.EnterTime}: " +
    $"{fl.Insert_Update_Delete_IoInfoIn(entry, "insert", ref code)} (record {code})");
Console.WriteLine($"Cars inside: {fl.ReturnCountCarIn()}");

// The record found here is the one passed to the exit update below.
int open = fl.FindInterForOut(card);
Console.WriteLine($"Open entry of card {card}: record {open}");
string exitTime = FL_Main.GetServerDateTime().ToString("HH:mm");
// The exit reuses the entry date and records a price of 5000 on the open record.
bool exited = fl.Update_IoInfo_CarOut(0, open, 5000, "0", exitTime, date, true, 2, userId,
    new byte[] { 0xFF, 0xD8, 0x02, 0x02, 0xFF, 0xD9 });
Console.WriteLine($"Exit at {date} {exitTime} with price 5000: {exited}");
Console.WriteLine($"Cars inside: {fl.ReturnCountCarIn()}");

// The output reads the first element as the entry picture and the second as the exit picture.
byte[][] pics = fl.Get_IOInfoPics(code);
Console.WriteLine($"Pictures of record {code}: entry {pics[0].Length} bytes, exit {pics[1].Length} bytes");
