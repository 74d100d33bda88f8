// Stand-in for a ZIT fiscal printer (B20, B30) on the Frame A wire: the Daisy dialect (same command table and
// status layout, S3 the error code) with ZIT's item line ("name\t<group>\t<amount>,<percent>") and its info
// reply ("revision model,model ddMMMyy HHmm,checksum,switches,serial,FM").
namespace Stubs.Devices
{
    public class ZITDevice : DaisyDevice
    {
        public ZITDevice(string model = "B20") : base(model, "ZT000001", "50000001") { }

        protected override bool TabBeforeAmount => true;

        protected override string Info() => $"1.00 {Model},{Model} 19Nov13 1000,ABCD,0,{SerialNumber},{FiscalMemoryNumber}";
    }
}
