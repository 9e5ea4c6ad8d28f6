using System.Collections.Generic;
using UnityEngine;

namespace Commons
{
    /// <summary>
    /// English: A layer of a portrait with a front sprite.
    /// Français: Un layer de portrait avec un sprite de face.
    /// </summary>
    public class SimpleLayer
    {
        /// <summary>
        /// Hair ids are what beard locking and the no-beard list of GetNewVersionOfThisHairLayer
        /// are matched against, e.g. "m_hair_2".
        /// </summary>
        public string FaceId { get; set; }
        public List<string> FaceIds { get; set; }
        public bool IsLinkedToDLC { get; set; }
        public int DLCId { get; set; }
        public Sprite Front { get; set; }
    }

    /// <summary>
    /// English: A layer with a front and a back sprite.
    /// Français: Un layer avec un sprite de face et un sprite de dos.
    /// </summary>
    public class BackFrontLayers : SimpleLayer
    {
        public Sprite Back { get; set; }
    }

    /// <summary>
    /// English: A hair layer.
    /// Français: Un layer de cheveux.
    /// </summary>
    public class HairLayer : BackFrontLayers
    {
        /// <summary>
        /// NoEars leaves the ears unpainted. ForceEarsToBack moves the ears sprite to EarsBack,
        /// leaving EarsFront null.
        /// </summary>
        public E_HairConstraintsOnEars HairConstraintsOnEars { get; set; }
    }

    /// <summary>
    /// English: A face layer.
    /// Français: Un layer de visage.
    /// </summary>
    public class FaceLayer : BackFrontLayers
    {
        /// <summary>
        /// When true, the clothe is painted from FrontThinNeck instead of Front, as the tests
        /// check.
        /// </summary>
        public bool IsThinNeck { get; set; }
    }

    /// <summary>
    /// English: A clothe layer, with sprites for thin necks.
    /// Français: Un layer de vêtement, avec des sprites pour les cous fins.
    /// </summary>
    public class ClotheLayer : BackFrontLayers
    {
        public Sprite FrontThinNeck { get; set; }
        public Sprite BackThinNeck { get; set; }
    }

    /// <summary>
    /// English: A beard layer.
    /// Français: Un layer de barbe.
    /// </summary>
    public class BeardLayers : SimpleLayer
    {
    }
}
