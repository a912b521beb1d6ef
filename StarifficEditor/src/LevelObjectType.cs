namespace StarifficEditor
{
    /// <summary>The kind of a level object; LevelObject.Type takes it from the class name, and its
    /// number is the type byte of the exported level file.</summary>
    public enum LevelObjectType
    {
        Start = 0,
        End = 1,
        Rectangle = 2,
        Sphere = 3,
        Mesh = 4,
        Item = 5,
    }

    /// <summary>How a wall treats the star: the mode that the game's walls read.</summary>
    public enum ObjectSpecialMode
    {
        Normal = 0,
        NoCollisions = 1,
        Bumper = 2,
        Death = 3,
    }
}
