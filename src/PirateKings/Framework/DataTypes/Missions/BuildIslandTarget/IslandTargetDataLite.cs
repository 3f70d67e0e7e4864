/*
 * Carries the server's island-target payload as settable properties and renders it in ToString as
 * a multi-line text dump, with one labelled line per field and the progression printed under its
 * own label.
 */
using System.Text;
using Web_Service.ServerObjects.DataObjects;


namespace PirateKings.Framework.DataTypes.Missions.BuildIslandTarget
{
    public class IslandTargetDataLite
    {
        public IslandTargetDataLite() { }

        public int                            TargetEconomyId     { get; set; }
        public string                         TargetEconomyName   { get; set; }
        public MissionTargetDescriptionServerData TargetDescription   { get; set; }
        public bool                           IsTargetCompleted   { get; set; }
        public PirateKings.Web_Service.ServerObjects.DataObjects.MissionBuildIslandServerData IslandData          { get; set; }
        public MissionTargetProgressionServerData TargetProgression   { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine( "Server IslandTargetDataLite:" );
            sb.AppendLine();
            sb.AppendLine( "TargetEconomyId = " + TargetEconomyId );
            // Concatenating a null name or description onto the label yields just the label, since
            // string concatenation treats null as empty.
            sb.AppendLine( "TargetEconomyName = " + TargetEconomyName );
            sb.AppendLine( "TargetDescription = " + TargetDescription );
            sb.AppendLine( "IsTargetCompleted = " + IsTargetCompleted );
            sb.AppendLine( "TargetProgression:" );
            // When TargetProgression is null, AppendLine(null) writes only a line break, leaving a
            // blank line under the label.
            sb.AppendLine( TargetProgression != null ? TargetProgression.ToString() : null );
            sb.AppendLine( "IslandData = "        + IslandData.ToString() );

            return sb.ToString();
        }
    }
}
