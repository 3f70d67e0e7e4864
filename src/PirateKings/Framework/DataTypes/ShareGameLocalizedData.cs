/*
 * An empty type; it holds no data and has no behaviour.
 */
namespace PirateKings.Framework.DataTypes
{
    public class ShareGameLocalizedData
    {
    }
}
