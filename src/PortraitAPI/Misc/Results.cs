using Commons;

namespace PortraitAPI.Misc
{
    /// <summary>
    /// English: Layer and slider values at initialization phase.
    /// Français: Layer et valeurs du slider au moment de l'initialisation.
    /// </summary>
    public class LayerInitializeResult
    {
        public SimpleLayer Layer { get; set; }
        /// <summary>
        /// The highest slider index, count − 1: three man hairs give 2. Both this value and
        /// CurrentValue are -1 when Layer is null.
        /// </summary>
        public int MaxValue { get; set; }
        public int CurrentValue { get; set; }
    }

    /// <summary>
    /// English: The new layer after a slider change.
    /// Français: Le nouveau layer après un changement de slider.
    /// </summary>
    public class LayersChangementResult
    {
        public LayersChangementResult(SimpleLayer layer)
        {
            Layer = layer;
        }

        public SimpleLayer Layer { get; set; }
    }

    /// <summary>
    /// English: The new hair layer, and whether the beard must follow.
    /// Français: Le nouveau layer de cheveux, et si la barbe doit suivre.
    /// </summary>
    public class HairLayersChangementResult : LayersChangementResult
    {
        public HairLayersChangementResult(SimpleLayer layer, bool shouldUpdateBeard, (SimpleLayer Layer, int MaxValue, int CurrentValue) beardValues) : base(layer)
        {
            ShouldUpdateBeard = shouldUpdateBeard;
            BeardValues = beardValues;
        }

        /// <summary>
        /// With beard locking, true whenever the hair changed. Without it, true when the old or new
        /// hair is in the no-beard list. For the same hair, false.
        /// </summary>
        public bool ShouldUpdateBeard { get; set; }
        public (SimpleLayer Layer, int MaxValue, int CurrentValue) BeardValues { get; }
    }

    /// <summary>
    /// English: Size of the portrait textures.
    /// Français: Taille des textures des portraits.
    /// </summary>
    public class TexturesData
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }
}
