//les tags des points d'apparition de AutoEvent.
public enum Tagg {
    Respawn
}
