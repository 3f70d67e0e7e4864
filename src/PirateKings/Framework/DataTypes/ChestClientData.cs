namespace PirateKings.Framework.DataTypes
{
    public class ChestClientData
    {
    }
}
