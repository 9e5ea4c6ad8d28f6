namespace Commons
{
    /// <summary>
    /// English: Gender of a portrait.
    /// Français: Genre d'un portrait.
    /// </summary>
    public enum E_Gender
    {
        Man,
        Woman,
        /// <summary>
        /// Any gives the man's layers followed by the woman's, as the tests check.
        /// </summary>
        Any
    }

    /// <summary>
    /// English: Type of layer chosen in the portrait editor.
    /// Français: Type de layer choisi dans l'éditeur de portrait.
    /// </summary>
    public enum E_LayerType
    {
        Face,
        Ears,
        Hair,
        Beard,
        Eyes,
        EyeBrows,
        Nose,
        Mouth,
        Details,
        Clothes
    }

    /// <summary>
    /// English: Kind of texture painted in a portrait, from back to front.
    /// Français: Sorte de texture peinte dans un portrait, de l'arrière vers l'avant.
    /// </summary>
    public enum E_LayerKind
    {
        /// <summary>
        /// GetTexturesByLayerKind returns one key per member in this order, as the tests check, so
        /// reordering members changes its output.
        /// </summary>
        HairBack,
        FaceBack,
        ClotheBack,
        ClotheFront,
        FaceFront,
        EarsBack,
        Detail,
        Mouth,
        Beard,
        Eyes,
        Nose,
        EyeBrows,
        HairFront,
        EarsFront
    }

    /// <summary>
    /// English: Where a hair puts the ears.
    /// Français: Où une coiffure place les oreilles.
    /// </summary>
    public enum E_HairConstraintsOnEars
    {
        None,
        ForceEarsToFront,
        ForceEarsToBack,
        NoEars
    }
}
