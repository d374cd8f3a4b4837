/*
 * Integration tests that store clocks, their lanes, cameras, gates and the links among them
 * through FL_Main, then read them back. NewClock and NewLane build each clock: a TCP clock first,
 * then lanes appended to its TRTs list and inserted one at a time, with their ids coming back from
 * the facade. A user reaches cameras through the chain user, gate, lane, camera.
 * GetAllActiveClocks also filters by the computer's MAC in CL_Variable.thisMAC, which the last
 * test swaps and then restores.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using CommonLayer.Classes.Clock;
using CommonLayer.Classes.Gate;
using CommonLayer.Enums;
using CommonLayer.Variables;
using Eos.Camera;
using Eos.Camera.IP;
using Eos.Camera.Local;
using FacadeLayer;
using Xunit;

public class DevicesTests
{
    private readonly FL_Main fl = new FL_Main();

    /// <summary>
    /// Takes 12 hex characters from a new Guid to pick this test's rows out of shared tables.
    /// </summary>
    private static string Name() { return Guid.NewGuid().ToString("N").Substring(0, 12); }

    private ClockTCP NewClock()
    {
        var clock = new ClockTCP { ClockName = Name(), IsActive = true, WaitBeforRead = 5, IP = "10.0.0.9", PortNo = 4370 };
        Assert.True(fl.InsertClockObject(clock));
        return clock;
    }

    /// <summary>
    /// Stores a new lane as the clock's last and gives its id.
    /// </summary>
    private int NewLane(ClockBase clock, int trt, int dualId = 0)
    {
        clock.TRTs.Add(new ClockTRT { TRT = trt, TRTName = Name(), IsActive = true, CostType = 0,
            AllowedCarType = (CL_Enums.AllowedCarType)2, DualID = dualId });
        // InsertClockTRT receives the whole clock and its result becomes the id of the last lane,
        // so the new lane must be appended before the call.
        clock.TRTs.Last().ID = fl.InsertClockTRT(clock);
        return clock.TRTs.Last().ID;
    }

    /// <summary>
    /// Returns null when no row has the id; SingleOrDefault throws if two rows share it.
    /// </summary>
    private static DataRow Row(DataTable dt, int id) { return dt.Rows.Cast<DataRow>().SingleOrDefault(r => (int)r["ID"] == id); }

    [Fact]
    public void ClocksAreStoredReadUpdatedAndDeleted()
    {
        var tcp = NewClock();
        var serial = new ClockSerial { ClockName = Name(), BuadRate = 9600, Parity = Parity.Even, PortNo = 3 };
        Assert.True(fl.InsertClockObject(serial));
        // Ids grow with each insert, so the serial clock's id is above the TCP clock's.
        Assert.True(tcp.Id > 0 && serial.Id > tcp.Id && fl.Select_ClockBaseByID(serial.Id));

        var conn = new ClockSerial { Id = serial.Id };
        // GetClockConnection fills the connection fields of the object passed in, here baud rate,
        // parity and port, from its Id.
        Assert.True(fl.GetClockConnection(conn));
        Assert.Equal((9600, Parity.Even, 3), (conn.BuadRate, conn.Parity, conn.PortNo));

        tcp.ClockName = Name();
        tcp.PortNo = 5000;
        Assert.True(fl.Update_ClockObject(tcp));
        var lane = NewLane(tcp, 1);
        // GetClockByID rebuilds the clock with its lanes, and the lane added above is the only
        // one.
        var read = fl.GetClockByID(tcp.Id);
        Assert.Equal((tcp.ClockName, true, 5), (read.ClockName, read.IsActive, read.WaitBeforRead));
        Assert.Equal(lane, read.TRTs.Single().ID);
        var conn2 = new ClockTCP { Id = tcp.Id };
        Assert.True(fl.GetClockConnection(conn2));
        Assert.Equal(("10.0.0.9", 5000), (conn2.IP, conn2.PortNo));

        // The lane id is passed as text; Place, OutKind and RollId come back as north, 2 and 7.
        Assert.True(fl.Update_Clock(lane.ToString(), "north", 1, 2, "7"));
        Assert.True(fl.Select_Clock(lane));
        var row = Row(fl.Display_ClockTRT(), lane);
        Assert.Equal(("north", 2, 7), (row["Place"].ToString(), (int)row["OutKind"], (int)row["RollId"]));
        Assert.True(fl.Delete_Clock(lane));
        Assert.False(fl.Select_Clock(lane));

        Assert.True(fl.Delete_ClockBase(tcp.Id) && fl.Delete_ClockBase(serial.Id));
        Assert.False(fl.Select_ClockBaseByID(tcp.Id));
        // After the clock is deleted, GetClockByID still returns an object, with no lanes.
        Assert.Empty(fl.GetClockByID(tcp.Id).TRTs);
    }

    [Fact]
    public void UpdateClockObjectInsertsAnUnknownId()
    {
        var clock = new ClockTCP { Id = int.MaxValue, ClockName = Name() };
        // An Id with no stored clock makes the update insert a new clock and write the new id onto
        // the object.
        Assert.True(fl.Update_ClockObject(clock));
        Assert.NotEqual(int.MaxValue, clock.Id);
        Assert.True(fl.Select_ClockBaseByID(clock.Id));
        fl.Delete_ClockBase(clock.Id);
        // A 101-character name makes the call return false rather than throw.
        Assert.False(fl.Update_ClockObject(new ClockTCP { Id = int.MaxValue, ClockName = new string('x', 101) }));
    }

    [Fact]
    public void LanesAreStoredUpdatedPairedAndDeleted()
    {
        var clock = NewClock();
        int a = NewLane(clock, 1), b = NewLane(clock, 2, a), c = NewLane(clock, 3);
        // Lanes inserted one after another get consecutive ids, so b is a + 1.
        Assert.True(a > 0 && b == a + 1);

        var t = clock.TRTs[0];
        t.TRTName = "gate A";
        t.DualID = b;
        t.IsActive = false;
        Assert.True(fl.UpdateClockTrt(t));
        Assert.False(fl.GetClockByID(clock.Id).TRTs.Single(x => x.ID == a).IsActive);
        Assert.True(fl.UpdateClockTrtRecognitionType(a, 3, 4));
        Assert.Equal((3, 4), (fl.SelectRecognitionType(a), fl.SelectRecognitionTypeNonMember(a)));
        var row = Row(fl.Display_ClockTRT(), a);
        Assert.Equal(("gate A", b), (row["TRTName"].ToString(), (int)row["DualID"]));

        // Complete_Dual2OnceEdit removes lane b and sets lane a's DualID back to 0, undoing the
        // pair.
        Assert.True(fl.Complete_Dual2OnceEdit(a, b));
        var dt = fl.Display_ClockTRT();
        Assert.Null(Row(dt, b));
        Assert.Equal(0, (int)Row(dt, a)["DualID"]);

        int cam = new Random().Next(1000000, int.MaxValue);
        fl.InsertCameraClock(cam, c);
        // Complete_Once2DualEdit removes lane c and moves its camera link onto lane a.
        Assert.True(fl.Complete_Once2DualEdit(clock.Id, c, a));
        Assert.Null(Row(fl.Display_ClockTRT(), c));
        Assert.Equal(a, fl.SelectCameraClock(cam));
        fl.Delete_CameraClock(clock.Id);
        // The 1 matches the TRT number lane a was created with, and that lane is the one removed.
        Assert.True(fl.Delete_ClockTRT(clock.Id, 1));
        Assert.Null(Row(fl.Display_ClockTRT(), a));
        fl.Delete_ClockBase(clock.Id);
    }

    [Fact]
    public void CamerasAreStoredListedAndLinkedToLanes()
    {
        var clock = NewClock();
        int lane = NewLane(clock, 1), user = new Random().Next(1000000, int.MaxValue);
        var machine = Name();
        var ip = new CameraIP("u", "p", "10.1.1.1") { Name = Name(), IsActive = true };
        var local = new CameraLocal { Name = Name(), CameraName = "usb", DefaultSource = "0", MachineName = machine };
        var otherLocal = new CameraLocal { Name = Name(), CameraName = "usb", DefaultSource = "0", MachineName = Name() };
        Assert.True(fl.InsertCameraObject(ip) && fl.InsertCameraObject(local) && fl.InsertCameraObject(otherLocal));
        ip.Password = "p2";
        local.DefaultSource = "1";
        Assert.True(fl.Update_CameraObject(ip) && fl.Update_CameraObject(local));
        Assert.True(fl.UpdateCameraBaseIsAnpr(ip.Id, true));

        var list = fl.Get_CamerasList().Tables[0];
        Assert.True((bool)Row(list, ip.Id)["IsAnpr"] && Row(list, otherLocal.Id) != null);
        // Get_CamerasListWithLocal keeps network cameras and only the local cameras of the given
        // machine, while Get_CamerasList shows all cameras.
        var ids = fl.Get_CamerasListWithLocal(machine).Rows.Cast<DataRow>().Select(r => (int)r["ID"]).ToList();
        Assert.True(ids.Contains(ip.Id) && ids.Contains(local.Id) && !ids.Contains(otherLocal.Id));

        fl.InsertCameraClock(ip.Id, lane);
        fl.InsertCameraClock(local.Id, lane);
        Assert.Equal(2, fl.Get_CamerasByClockTRT(lane).Rows.Count);
        // With two cameras on the lane, SelectCameraId and SelectCameraName return the network
        // camera, and SelectCameraClock returns a camera's lane.
        Assert.Equal((ip.Id, ip.Name, lane), (fl.SelectCameraId(lane), fl.SelectCameraName(lane), fl.SelectCameraClock(ip.Id)));

        var gate = new Gate { GateName = Name(), ComputerMAC = Name() };
        fl.InsertUpdate_Gate(gate);
        fl.Insert_GateUser(gate.ID, user);
        fl.Insert_ClockTRTGate(gate.ID, lane);
        // Get_CameraListByUserID follows user, gate, lane and camera and builds typed objects;
        // sorting by Id puts the network camera, inserted first, at index 0.
        var cams = fl.Get_CameraListByUserID(user).OrderBy(x => x.Id).ToList();
        Assert.Equal(("p2", lane), (((CameraIP)cams[0]).Password, cams[0].ClockTrtId));
        Assert.Equal("1", ((CameraLocal)cams[1]).DefaultSource);

        Assert.True(fl.DeleteCameraBaseById(ip.Id));
        // Once the network camera is deleted, the lane reports the local camera.
        Assert.Equal(local.Id, fl.SelectCameraId(lane));
        fl.Delete_Gate(gate.ID);
        fl.Delete_ClockBase(clock.Id);
    }

    [Fact]
    public void CameraLaneLinksAreDeletedByIdLaneAndClock()
    {
        var clock = NewClock();
        int l1 = NewLane(clock, 1), l2 = NewLane(clock, 2), l3 = NewLane(clock, 3);
        var cam = new CameraLocal { Name = Name(), CameraName = "c", DefaultSource = "0", MachineName = "m" };
        fl.InsertCameraObject(cam);
        int count = fl.SelectRowCount();
        // InsertCameraClock returns the new link row, whose ID DeleteCameraClock takes;
        // SelectRowCount rises by one with the link.
        var link = (int)fl.InsertCameraClock(cam.Id, l1).Rows[0]["ID"];
        Assert.Equal(count + 1, fl.SelectRowCount());
        Assert.True(fl.DeleteCameraClock(link));
        Assert.Equal(0, fl.SelectCameraId(l1));

        fl.InsertCameraClock(cam.Id, l1);
        fl.InsertCameraClock(cam.Id, l2);
        fl.InsertCameraClock(cam.Id, l3);
        // Both calls get a lane id here, and each removes only that lane's link, so l3's link
        // stays.
        Assert.True(fl.DeleteCameraClockByCamera(l1) && fl.DeleteCameraClockByClockTrtId(l2));
        Assert.Equal((0, 0, cam.Id), (fl.SelectCameraId(l1), fl.SelectCameraId(l2), fl.SelectCameraId(l3)));
        // Delete_CameraClock takes the clock id and removes the links of all its lanes, after
        // which SelectCameraClock returns 0.
        Assert.True(fl.Delete_CameraClock(clock.Id));
        Assert.Equal(0, fl.SelectCameraClock(cam.Id));
        fl.DeleteCameraBaseById(cam.Id);
        fl.Delete_ClockBase(clock.Id);
    }

    [Fact]
    public void GatesKeepTheirUsersAndLanes()
    {
        var clock = NewClock();
        int l1 = NewLane(clock, 1), l2 = NewLane(clock, 2), user = new Random().Next(1000000, int.MaxValue);
        var gate = new Gate { GateName = Name(), ComputerName = "pc", ComputerMAC = Name() };
        // A gate with ID 0 is inserted and its new ID written back; a second call with that ID
        // updates the same gate.
        Assert.True(fl.InsertUpdate_Gate(gate) && gate.ID > 0);
        int id = gate.ID;
        gate.GateName = "renamed";
        Assert.True(fl.InsertUpdate_Gate(gate) && gate.ID == id);

        Assert.True(fl.Insert_GateUser(gate.ID, user));
        var ug = fl.GetUserGateByUserID(user).Rows[0];
        Assert.Equal(("renamed", gate.ComputerMAC), (ug["GateName"].ToString(), ug["ComputerMAC"].ToString()));
        Assert.True(fl.Insert_ClockTRTGate(gate.ID, l1) && fl.Insert_ClockTRTGate(gate.ID, l2));
        var rows = fl.GetClockTRTByUserID(user).Rows;
        // GetClockTRTByUserID lists the user's lanes through the gate, l1 first, with the gate's
        // MAC and the lane's DualID of 0.
        Assert.Equal((2, gate.ComputerMAC, l1, 0), (rows.Count, rows[0]["ComputerMAC"].ToString(), (int)rows[0]["ClockTRTID"], (int)rows[0]["DualID"]));

        Assert.True(fl.Delete_ClockTRTGate((int)rows[0]["ID"]));
        Assert.Equal(l2, (int)fl.GetClockTRTByUserID(user).Rows[0]["ClockTRTID"]);
        // Delete_ClockTRTGateByTrt is given the gate id and removes every lane link left for that
        // gate.
        Assert.True(fl.Delete_ClockTRTGateByTrt(gate.ID));
        Assert.Equal(0, fl.GetClockTRTByUserID(user).Rows.Count);
        Assert.True(fl.Delete_GateUser((int)ug["ID"]));
        Assert.Equal(0, fl.GetUserGateByUserID(user).Rows.Count);
        Assert.True(fl.Delete_Gate(gate.ID));
        fl.Delete_ClockBase(clock.Id);
    }

    [Fact]
    public void ActiveClocksOfThisComputerFoldDualLanesAndSkipOtherMacs()
    {
        var mac = CL_Variable.thisMAC;
        // The test needs the stored thisMAC to belong to a network interface that is up, in the
        // bare form PhysicalAddress.ToString gives.
        Assert.Contains(NetworkInterface.GetAllNetworkInterfaces(), n => n.OperationalStatus == OperationalStatus.Up && n.GetPhysicalAddress().ToString() == mac);
        var clock = NewClock();
        int entry = NewLane(clock, 1), exit = NewLane(clock, 2, entry), other = NewLane(clock, 3);
        // Lane entry is now paired both ways: exit already points at entry, and entry now points
        // at exit.
        clock.TRTs[0].DualID = exit;
        fl.UpdateClockTrt(clock.TRTs[0]);
        int user = new Random().Next(1000000, int.MaxValue);
        var here = new Gate { GateName = Name(), ComputerMAC = Name() };
        var there = new Gate { GateName = Name(), ComputerMAC = Name() };
        fl.InsertUpdate_Gate(here);
        fl.InsertUpdate_Gate(there);
        fl.Insert_GateUser(here.ID, user);
        fl.Insert_GateUser(there.ID, user);
        fl.Insert_ClockTRTGate(here.ID, entry);
        fl.Insert_ClockTRTGate(there.ID, other);
        var cam = new CameraIP("u", "p", "10.2.2.2") { Name = Name() };
        fl.InsertCameraObject(cam);
        fl.InsertCameraClock(cam.Id, entry);
        try
        {
            // thisMAC is switched to the here gate's MAC so that gate counts as this computer, and
            // finally puts the real value back.
            CL_Variable.thisMAC = here.ComputerMAC;
            var all = fl.GetAllActiveClocks(false).Single(c => c.Id == clock.Id);
            // The pair folds into the entry lane alone, which takes Exit as its current direction;
            // with no user given, the lane of the other gate stays.
            Assert.Equal(new[] { entry, other }, all.TRTs.Select(t => t.ID));
            Assert.Equal(CL_Enums.IOType.Exit, all.TRTs[0].CurrentIOType);

            // With true, only clocks linked to the user by InsertUserClock appear, holding only
            // the lanes of that user's gates on this MAC, with the related camera attached.
            Assert.DoesNotContain(fl.GetAllActiveClocks(true, user), c => c.Id == clock.Id);
            Assert.True(fl.InsertUserClock(user, clock.Id));
            var mine = fl.GetAllActiveClocks(true, user).Single();
            Assert.Equal(("10.0.0.9", entry), (((ClockTCP)mine).IP, mine.TRTs.Single().ID));
            Assert.Equal((CL_Enums.IOType.Exit, cam.Id), (mine.TRTs[0].CurrentIOType, mine.TRTs[0].RelatedCamera.Id));
            // With false and a user, the lanes are still limited to that user's gate here, but no
            // clock link is needed.
            Assert.Equal(entry, fl.GetAllActiveClocks(false, user).Single(c => c.Id == clock.Id).TRTs.Single().ID);
            Assert.True(fl.DeleteUserClock(user, clock.Id));
            Assert.Empty(fl.GetAllActiveClocks(true, user));
        }
        finally
        {
            CL_Variable.thisMAC = mac;
            fl.Delete_Gate(here.ID);
            fl.Delete_Gate(there.ID);
            fl.DeleteCameraBaseById(cam.Id);
            fl.Delete_ClockBase(clock.Id);
        }
    }
}
