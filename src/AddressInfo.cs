/// <summary>
/// The reply to the play-address request: one address per definition (sd, hd, hd2, hd3).
/// </summary>
public class AddressInfo
{
    public class Address
    {
        public string path;
    }

    public class Addresses
    {
        public Address sd;
        public Address hd;
        public Address hd2;
        public Address hd3;
    }

    public int code;
    public Addresses result;
}
