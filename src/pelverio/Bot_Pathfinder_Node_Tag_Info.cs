namespace pelverio
{
    /// <summary>
    /// A pathfinding node tag: its name, which must match a tag name set up in the A* graphs so
    /// PathfindingTag.FromName finds it, and the penalty added to the nodes an area gives the tag.
    /// </summary>
    public class Bot_Pathfinder_Node_Tag_Info
    {
        public readonly string name;
        public readonly int penalty_delta;

        public Bot_Pathfinder_Node_Tag_Info(string name, int penalty_delta)
        {
            this.name = name;
            this.penalty_delta = penalty_delta;
        }
    }
}
