// Each name is a scene's name.
public enum Scenes
{
    MainMenu,
    LevelSelection,
    Gameplay
}
