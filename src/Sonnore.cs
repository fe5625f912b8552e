//les sons de Sonman.
public enum Sonnore {
    sonhit
}
