// Stand-in for the Electronica 12 fiscal printer on the Frame A wire: the Daisy dialect (same command table,
// status layout with S3 the error code, and info reply "name revision dd-MM-yyyy HH:mm,...,serial,FM") with
// Electronica's item line ("name\t<group>\t<amount>[,<percent>]"). Its replies start with STX (0x01), the
// byte the Electronica reader waits for.
namespace Stubs.Devices
{
    public class ElectronicaDevice : DaisyDevice
    {
        public ElectronicaDevice() : base("E12", "EL000001", "51000001") { }

        protected override bool TabBeforeAmount => true;
    }
}
