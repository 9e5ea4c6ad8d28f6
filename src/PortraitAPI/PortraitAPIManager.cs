using Commons;
using PortraitAPI.Database;
using PortraitAPI.Misc;
using System.Collections.Generic;

namespace PortraitAPI
{
    /// <summary>
    /// English: What the game hands in to the API, and the portrait settings of the definitions file.
    /// Français: Ce que le jeu fournit à l'API, et les réglages de portrait du fichier de définitions.
    /// </summary>
    public static class PortraitAPIManager
    {
        /// <summary>
        /// English: Ids of the DLCs the player owns, set by the game after its purchase check.
        /// Français: Ids des DLCs possédés par le joueur, remplis par le jeu après sa vérification d'achat.
        /// </summary>
        public static List<int> OwnedDLCIds { get; set; } = new List<int>();

        /// <summary>
        /// Converted anew on each call, so each caller gets its own TexturesData.
        /// </summary>
        public static TexturesData GetTexturesData()
        {
            return PortraitAPIDatabase.Definitions["TexturesData"].ToObject<TexturesData>();
        }

        /// <summary>
        /// JSON keys are strings and are converted to int here. Each call builds a new dictionary,
        /// so changes to it reach no other caller.
        /// </summary>
        public static Dictionary<int, E_LayerKind> GetLayersOrder()
        {
            return PortraitAPIDatabase.Definitions["LayersOrder"].ToObject<Dictionary<int, E_LayerKind>>();
        }
    }
}
