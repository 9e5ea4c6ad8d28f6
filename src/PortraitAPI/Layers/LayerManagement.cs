using Commons;
using PortraitAPI.Database;
using PortraitAPI.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PortraitAPI.Layers
{
    /// <summary>
    /// English: This static class allows you to perform all layer manipulations.
    /// Français: Cette classe statique permet de manipuler tout ce qui touche aux calques.
    /// </summary>
    public static class LayerManagement
    {
        /// <summary>
        /// Loaded on first use by the public lookups; a null or empty list triggers a full reload
        /// through FillDB.
        /// </summary>
        static List<LayersByGender> tlsLayersDB;

        /// <summary>
        /// Returns a list of <see cref="SimpleLayer"/> according the wanted gender and layer type.<br />
        /// Renvoie une liste de <see cref="SimpleLayer"/> en fonction du genre et du type de layer voulu.
        /// </summary>
        public static List<SimpleLayer> GetTheseLayers(Dictionary<E_LayerType, List<SimpleLayer>> Alllayers, E_Gender gender, E_LayerType layerType)
        {
            // The result is a new list, so callers can add to or remove from it without altering
            // the list stored in the dictionary. A missing layer type gives an empty list, not
            // null.
            var layers = new List<SimpleLayer>();

            if (Alllayers.ContainsKey(layerType))
            {
                layers.AddRange(Alllayers[layerType]);
            }
            return layers;
        }

        /// <summary>
        /// English: Returns a list of <see cref="SimpleLayer"/> according the wanted gender and layer type, but only layers matching with owned DLCs (sorted as they should be added in the DAT files).
        /// <para />Français: Renvoie une liste de <see cref="SimpleLayer"/> en fonction du genre et du type de layer voulu, mais uniquement les layers correspondant aux DLCs possédés (triés comme il se doit pour que ça s'ajoute dans les fichiers dat).
        /// </summary>
        public static List<T> GetTheseLayers<T>(Commons.E_Gender gender, Commons.E_LayerType layerType, bool removeUnavailableLayersFromMissingDLC = true) where T : Commons.SimpleLayer
        {
            // The reload runs whenever the list is empty, so an empty database is fetched again on
            // every call.
            if (tlsLayersDB == null || tlsLayersDB.Count == 0)
            {
                FillDB();
            }

            var lst = new List<T>();

                // Each branch assumes the database holds an entry for the gender it looks up,
                // because Find returns null when there is none.
                switch (gender)
                {
                    case Commons.E_Gender.Woman:
                        // Filtering keeps the database order, so an index into the result matches
                        // a slider position only while the same DLC filter is used.
                        if (tlsLayersDB.Find(x => x.Gender == gender).Layers.ContainsKey(layerType))
                        {
                        lst.AddRange(GetTheseLayers(tlsLayersDB.Find(x => x.Gender == gender).Layers, gender, layerType)
                            .Where(layer => IsLayerAvailable(removeUnavailableLayersFromMissingDLC, layer))
                            .Select(x => x as T)
                            .ToList());
                    }
                        break;
                    case Commons.E_Gender.Man:
                        if (tlsLayersDB.Find(x => x.Gender == Commons.E_Gender.Man).Layers.ContainsKey(layerType))
                        {
                        lst.AddRange(GetTheseLayers(tlsLayersDB.Find(x => x.Gender == Commons.E_Gender.Man).Layers, gender, layerType)
                            .Where(layer => IsLayerAvailable(removeUnavailableLayersFromMissingDLC, layer))
                            .Select(x => x as T)
                            .ToList());
                    }
                        break;
                    // Any concatenates the Man layers first and then the Woman layers, so indices
                    // below the Man count refer to Man layers. For example, 4 Man and 3 Woman
                    // layers give indices 0–3 for Man and 4–6 for Woman.
                    case Commons.E_Gender.Any:
                        if (tlsLayersDB.Find(x => x.Gender == Commons.E_Gender.Man).Layers.ContainsKey(layerType))
                        {
                        lst.AddRange(GetTheseLayers(tlsLayersDB.Find(x => x.Gender == Commons.E_Gender.Man).Layers, gender, layerType)
                            .Where(layer => IsLayerAvailable(removeUnavailableLayersFromMissingDLC, layer))
                            .Select(x => x as T)
                            .ToList());
                        }
                        // Clothes are taken only from the Man entry when the gender is Any.
                        if (layerType != Commons.E_LayerType.Clothes && tlsLayersDB.Find(x => x.Gender == Commons.E_Gender.Woman).Layers.ContainsKey(layerType))
                        {
                        lst.AddRange(GetTheseLayers(tlsLayersDB.Find(x => x.Gender == Commons.E_Gender.Woman).Layers, gender, layerType)
                            .Where(layer => IsLayerAvailable(removeUnavailableLayersFromMissingDLC, layer))
                            .Select(x => x as T)
                            .ToList());
                        }
                        break;
                }
            

            return lst;
        }

        /// <summary>
        /// English: Checks if there are layers for these gender and layer.
        /// Français: Vérifie si il existe des layers pour ces gender et layer.
        /// </summary>
        public static bool IsTheseLayersAvailableForThisGender(E_Gender gender, E_LayerType layerType)
        {
            if (tlsLayersDB == null || tlsLayersDB.Count == 0)
            {
                FillDB();
            }
            // Checks only that the key exists in the stored dictionary for this exact gender. DLC
            // filtering is not applied here, and a gender with no entry makes FirstOrDefault
            // return null.
            return tlsLayersDB.FirstOrDefault(x => x.Gender == gender).Layers.ContainsKey(layerType);
        }

        /// <summary>
        /// English: Checks if this index exists among the layers for these gender and layer.
        /// Français: Vérifie si cet index existe parmi les layers pour ces gender et layer.
        /// </summary>
        public static bool IsThisIndexAvailable(E_Gender gender, E_LayerType layerType, int index)
        {
            // Uses the DLC-filtered list. For example, 3 layers make indices 0 to 2 valid.
            return GetTheseLayers<SimpleLayer>(gender,layerType).Count - 1 >= index;
        }

        static void FillDB()
        {
            tlsLayersDB = PortraitAPIDatabase.LayersDefinitionsToList();
        }

        static bool IsLayerAvailable(bool removeUnavailableLayersFromMissingDLC, Commons.SimpleLayer layer)
        {
            // With filtering off, every layer is kept. With it on, layers not tied to a DLC are
            // always kept, and DLC layers only when their DLCId is among the owned ids.
            if (!removeUnavailableLayersFromMissingDLC) return true;
            return !layer.IsLinkedToDLC || PortraitAPIManager.OwnedDLCIds.Contains(layer.DLCId);
        }

        /// <summary>
        /// English: Creates a single texture from multiple layers.
        /// <para />Français: Crée une seule texture à partir de de plusieurs textures.
        /// </summary>
        /// <param name="layers">English: Dictionary of <see cref="Commons.E_LayerType"/> and selected layers. | Français: liste des layers sélectionnés.</param>
        /// <param name="forceColor">English: This color will be used instead of the original one for each pixel. | Français: Cette couleur sera appliquée au lieu de la couleur habituelle.</param>
        /// <param name="forVoidColor">English: This color will be used for pixels that have no alpha. | Français: Cette couleur sera appliquée sur les pixels sans transparence.</param>
        public static Color[,] CreateOneTextureFromMultipleTextures(Dictionary<E_LayerType, SimpleLayer> layers, Color forceColor = default(Color), Color forVoidColor = default(Color))
        {
            TexturesData data = PortraitAPIManager.GetTexturesData();

            UnityEngine.Color[,] retour = new Color[data.Width, data.Height];

            //Properties
            Dictionary<int,E_LayerKind> theseLayersOrders = PortraitAPIManager.GetLayersOrder().OrderBy(x=>x.Key).ToDictionary(x=>x.Key, x=>x.Value);

            // With no hair layer this is the enum's default value. Likewise, isThinNeck is false
            // when there is no face layer.
            E_HairConstraintsOnEars hairConstraintsOnEars = layers.Where(x => x.Value is HairLayer).Select(x => (x.Value as HairLayer).HairConstraintsOnEars).FirstOrDefault();

            bool isThinNeck = layers.Where(x => x.Value is FaceLayer).Select(x => (x.Value as FaceLayer).IsThinNeck).FirstOrDefault();

            // new Color() is (0,0,0,0). Both optional colours default to this value, which means
            // "not set".
            Color clear = new Color();

            for (int orderLayerKind = 0; orderLayerKind < theseLayersOrders.Count; orderLayerKind++)
            {
                // A kind with no selected layer or no texture returns null and is skipped
                // entirely.
                Texture2D textureByOrder = GetTextureByOrder(theseLayersOrders.ElementAt(orderLayerKind).Value, layers, hairConstraintsOnEars, isThinNeck);

                if (textureByOrder != null)
                {
                    for (int width = 0; width < data.Width; width++)
                    {
                        for (int height = 0; height < data.Height; height++)
                        {
                            Color pixelColor = textureByOrder.GetPixel(width, height);

                            // Any alpha above zero counts as opaque, so the source pixel replaces
                            // the earlier one instead of blending with it.
                            if (pixelColor.a != 0 && forceColor == clear)
                            {
                                retour[width, height] = pixelColor;
                            }
                            // applique la couleur forcée
                            else if (pixelColor.a != 0)
                            {
                                // When a force colour is set, every opaque pixel of every layer
                                // takes that colour, giving a single-colour silhouette.
                                retour[width, height] = forceColor;
                            }
                            // applique la couleur pour le vide
                            else if (pixelColor.a == 0 && forVoidColor != clear && retour[width,height] == clear)
                            {
                                // The void colour fills only pixels that no earlier layer has
                                // painted. A later layer can still paint over it, and once filled
                                // the pixel is no longer clear, so it is not filled again.
                                retour[width, height] = forVoidColor;
                            }
                        }
                    }
                }

            }

            // Indexed as [x, y] using texture pixel coordinates.
            return retour;
        }

        /// <summary>
        /// English: Returns layer values at initialization phase.
        /// <para />Français: Renvoie les valeurs d'un layer au moment de l'initialisation.
        /// </summary>
        /// <param name="layerType">English: Layer Type. | Français: Type de layer.</param>
        /// <param name="currentGender">English: Current gender. | Français: Genre actuel.</param>
        public static LayerInitializeResult InitializeThisLayer(E_LayerType layerType, E_Gender currentGender)
        {
            LayerInitializeResult retour = new LayerInitializeResult();

            if (IsTheseLayersAvailableForThisGender(currentGender, layerType))
            {
                // The first layer is selected by default. MaxValue is the last valid slider index,
                // e.g. 5 layers give 0 to 4.
                retour.Layer = GetTheseLayers<SimpleLayer>(currentGender, layerType)[0];
                retour.MaxValue = GetTheseLayers<SimpleLayer>(currentGender, layerType).Count - 1;
                retour.CurrentValue = 0;
            }
            else
            {
                // -1 for both values signals that this layer type has no layers for the gender.
                retour.Layer = null;
                retour.MaxValue = -1;
                retour.CurrentValue = -1;
            }

            return retour;
        }

        /// <summary>
        /// English: Returns layer values at initialization phase.
        /// <para />Français: Renvoie les valeurs d'un layer au moment de l'initialisation.
        /// </summary>
        /// <param name="layerType">English: Layer Type. | Français: Type de layer.</param>
        /// <param name="currentGender">English: Current gender. | Français: Genre actuel.</param>
        /// <param name="doesLockBeardToFaceIds">English: Authorize only <see cref="BeardLayers"/> with <see cref="SimpleLayer.FaceIds"/> containing <paramref name="faceId"/>. | Français: Autorise uniquement les <see cref="BeardLayers"/> dont les <see cref="SimpleLayer.FaceIds"/> contiennent <paramref name="faceId"/>.</param>
        /// <param name="faceId">English: The value used to filter beards with <paramref name="doesLockBeardToFaceIds"/>. | Français: La valeur utilisée pour filtrer les barbes avec <paramref name="doesLockBeardToFaceIds"/>.</param>
        public static LayerInitializeResult InitializeThisLayer(E_LayerType layerType, E_Gender currentGender, bool doesLockBeardToFaceIds, string faceId)
        {
            LayerInitializeResult retour = new LayerInitializeResult();

            // Availability is checked with layerType, but the list is always read from Beard
            // layers and filtered to those whose FaceIds contain faceId.
            if (doesLockBeardToFaceIds && IsTheseLayersAvailableForThisGender(currentGender, layerType))
            {
                var beards = GetTheseLayers<BeardLayers>(currentGender, E_LayerType.Beard)
                    .Where(x => x.FaceIds.Contains(faceId)).ToList();

                // When no beard matches the face id, the result is the same as when no layer is
                // available.
                if (beards.Count == 0)
                {
                    retour.Layer = null;
                    retour.MaxValue = -1;
                    retour.CurrentValue = -1;
                    return retour;
                 }
                retour.Layer = beards[0];
                retour.MaxValue = beards.Count - 1;
                retour.CurrentValue = 0;
            }
            else if (!doesLockBeardToFaceIds)
            {
                if (IsTheseLayersAvailableForThisGender(currentGender, layerType))
                {
                    retour.Layer = GetTheseLayers<SimpleLayer>(currentGender, layerType)[0];
                    retour.MaxValue = GetTheseLayers<SimpleLayer>(currentGender, layerType).Count - 1;
                    retour.CurrentValue = 0;
                }
                else
                {
                    retour.Layer = null;
                    retour.MaxValue = -1;
                    retour.CurrentValue = -1;
                }
            }
            else
            {
                retour.Layer = null;
                retour.MaxValue = -1;
                retour.CurrentValue = -1;
            }

            return retour;
        }

        /// <summary>
        /// English: Returns a new valid layer for these <paramref name="layerType"/> and <paramref name="currentGender"/>.
        /// <para />Français: Renvoie un nouveau layer valide pour ce <paramref name="layerType"/> et ce <paramref name="currentGender"/>.
        /// </summary>
        /// <param name="value">English: Sliders index value. | Français: La valeur d'index du slider.</param>
        /// <param name="layerType">Français: Type de layer.</param>
        /// <param name="currentGender">English: Current gender. | Français: Genre actuel.</param>
        public static LayersChangementResult GetNewVersionOfThisLayer(int value, E_LayerType layerType, E_Gender currentGender)
        {
            if (!IsTheseLayersAvailableForThisGender(currentGender, layerType))
            {
                return null;
            }

            // value must be a valid index into the DLC-filtered list, between 0 and MaxValue from
            // InitializeThisLayer. Null means this layer type has no layers for the gender.
            return new LayersChangementResult(GetTheseLayers<SimpleLayer>(currentGender, layerType)[value]);
        }

        /// <summary>
        /// English: Returns a new valid layer for these <paramref name="layerType"/> and <paramref name="currentGender"/>.
        /// <para />Français: Renvoie un nouveau layer valide pour ce <paramref name="layerType"/> et ce <paramref name="currentGender"/>.
        /// </summary>
        /// <param name="value">English: Sliders index value. | Français: La valeur d'index du slider.</param>
        /// <param name="currentGender">English: Current gender. | Français: Genre actuel.</param>
        /// <param name="currentHairId">English: Current hair id. | Français: Hair id actuel.</param>
        /// <param name="unauthorizedToHaveBeardList">English: List of hair ids that don't authorize to have a beard. | Français: Liste des hair ids qui n'autorisent pas le port d'une barbe.</param>
        /// <param name="doesLockBeardToFaceIds">English: Authorize only <see cref="BeardLayers"/> with <see cref="SimpleLayer.FaceIds"/> containing <paramref name="currentHairId"/>. | Français: Autorise uniquement les <see cref="BeardLayers"/> dont les <see cref="SimpleLayer.FaceIds"/> contiennent <paramref name="currentHairId"/>.</param>
        public static HairLayersChangementResult GetNewVersionOfThisHairLayer(int value, E_Gender currentGender, string currentHairId, List<string> unauthorizedToHaveBeardList, bool doesLockBeardToFaceIds)
        {
            // Until a hair is found, ShouldUpdateBeard stays true and no layer is set.
            HairLayersChangementResult retour = new HairLayersChangementResult(null, true, (null, -1, -1));

            if (IsTheseLayersAvailableForThisGender(currentGender, E_LayerType.Hair))
            {
                // Every hair entry is expected to be a HairLayer. Any other type becomes null and
                // fails on the FaceId read below.
                retour.Layer = GetTheseLayers<SimpleLayer>(currentGender, E_LayerType.Hair)[value] as HairLayer;

                HairLayer newHairLayer = (HairLayer)retour.Layer;

                bool newhairIsTheSameHairLayer = currentHairId == newHairLayer.FaceId;

                bool newhairIsUnautorizedForBeards = unauthorizedToHaveBeardList.Contains(newHairLayer.FaceId);

                // Without the lock, the beard is refreshed whenever the new hair or the current
                // hair is in the no-beard list. For example, going from a listed hair to an
                // unlisted one still returns true, so the beard can come back.
                retour.ShouldUpdateBeard = !doesLockBeardToFaceIds ?

                    //beard is not linked to hair so update beard only if hair accepts beards
                    newhairIsUnautorizedForBeards || unauthorizedToHaveBeardList.Contains(currentHairId)

                    :

                    //beard is linked to hair so update beard only if it's not the same hair
                    !newhairIsTheSameHairLayer;
            }
            else
            {
                retour = new HairLayersChangementResult(null, true, (null, -1, -1));
            }

            return retour;
        }

        /// <summary>
        /// English: Returns a new valid layer for <see cref="E_LayerType.Beard"/> and <paramref name="currentGenderSwitchBeardsLockToHairState"/>.
        /// <para />Français: Renvoie un nouveau layer valide pour <see cref="E_LayerType.Beard"/> et <paramref name="currentGenderSwitchBeardsLockToHairState"/>.
        /// </summary>
        /// <param name="value">English: Sliders index value. | Français: La valeur d'index du slider.</param>
        /// <param name="currentGenderSwitchBeardsLockToHairState">English: Gender for which we want to filter beards. | Français: Genre pour lequel filtrer les barbes.</param>
        /// <param name="doesLockBeardToFaceIds">English: Authorize only <see cref="BeardLayers"/> with <see cref="SimpleLayer.FaceIds"/> containing <paramref name="hairLayer"/>'s <see cref="SimpleLayer.FaceIds"/>. | Français: Autorise uniquement les <see cref="BeardLayers"/> dont les <see cref="SimpleLayer.FaceIds"/> contiennent <paramref name="hairLayer"/> <see cref="BeardLayers"/>.</param>
        /// <param name="hairLayer">English: Used to filter beards with <paramref name="doesLockBeardToFaceIds"/>. | Français: Utilisé pour filtrer les barbes avec <paramref name="doesLockBeardToFaceIds"/>.</param>
        public static LayersChangementResult GetNewVersionOfThisBeardLayer(int value, E_Gender currentGenderSwitchBeardsLockToHairState, bool doesLockBeardToFaceIds, HairLayer hairLayer)
        {
            if (IsTheseLayersAvailableForThisGender(currentGenderSwitchBeardsLockToHairState, E_LayerType.Beard))
            {
                // With the lock on and no hair layer, no branch applies and the method returns
                // null.
                if (hairLayer != null && doesLockBeardToFaceIds)
                {
                    // value indexes this filtered list, so it must stay below the number of beards
                    // that match the hair's FaceId, not the total number of beards.
                    var beards = GetTheseLayers<BeardLayers>(currentGenderSwitchBeardsLockToHairState, E_LayerType.Beard)
                    .Where(x => x.FaceIds.Contains(hairLayer.FaceId)).ToList();

                    if (beards.Count == 0)
                    {
                        return null;
                    }

                    return new LayersChangementResult(beards[value]);
                }
                else if (!doesLockBeardToFaceIds)
                {
                    return new LayersChangementResult(GetTheseLayers<BeardLayers>(currentGenderSwitchBeardsLockToHairState, E_LayerType.Beard)[value]);
                }
            }

            return null;
        }

        /// <summary>
        /// English: Get a dictionary of <see cref="E_LayerKind"/> containing the textures to use.
        /// <para />Français: Récupère un dictionnaire de <see cref="E_LayerKind"/> contenant les textures à utiliser.
        /// </summary>
        public static Dictionary<Commons.E_LayerKind, Texture2D> GetTexturesByLayerKind(Dictionary<E_LayerType, SimpleLayer> layers)
        {
            Dictionary<E_LayerKind, Texture2D> textures = new Dictionary<E_LayerKind, Texture2D>();

            E_HairConstraintsOnEars hairConstraintsOnEars = layers.Where(x => x.Value is HairLayer).Select(x => (x.Value as HairLayer).HairConstraintsOnEars).FirstOrDefault();

            bool isThinNeck = layers.Where(x => x.Value is FaceLayer).Select(x => (x.Value as FaceLayer).IsThinNeck).FirstOrDefault();

            // Each integer from 0 to count-1 is cast to the enum, which assumes the E_LayerKind
            // values run continuously from 0.
            for (int orderLayerKind = 0; orderLayerKind < Enum.GetValues(typeof(E_LayerKind)).Length; orderLayerKind++)
            {
                E_LayerKind layerKind = (E_LayerKind)orderLayerKind;

                // Every kind gets an entry, even when its texture is null, so callers can index by
                // any kind.
                textures.Add(layerKind,GetTextureByOrder(layerKind, layers, hairConstraintsOnEars, isThinNeck));
            }

            return textures;
        }

        static Texture2D GetTextureByOrder(E_LayerKind value, Dictionary<E_LayerType, SimpleLayer> layers, E_HairConstraintsOnEars hairConstraintsOnEars,bool isThinNeck)
        {
            switch (value)
            {
                case E_LayerKind.HairBack:
                    // For a missing key, FirstOrDefault returns a default pair whose Value is
                    // null, and the null check below handles it.
                    var hl = layers.Where(x => x.Key == E_LayerType.Hair).Where(x => x.Value is HairLayer).FirstOrDefault().Value as HairLayer;
                    if (hl == null) return null;
                    if (hl.Back == null) return null;
                    return hl.Back.texture;
                case E_LayerKind.FaceBack:
                    // The face is drawn only when its layer is a BackFrontLayers; any other type
                    // yields no texture.
                    var fl = layers.Where(x => x.Key == E_LayerType.Face).Where(x => x.Value is BackFrontLayers).FirstOrDefault().Value as BackFrontLayers;
                    if (fl == null) return null;
                    if (fl.Back == null) return null;
                    return fl.Back.texture;
                case E_LayerKind.ClotheBack:
                    var cl1 = layers.Where(x => x.Key == E_LayerType.Clothes).Where(x => x.Value is ClotheLayer).FirstOrDefault().Value as ClotheLayer;
                    if (cl1 != null)
                    {
                        // A thin neck uses only the thin-neck variant. If that variant is missing,
                        // nothing is drawn; there is no fallback to the normal texture.
                        if (isThinNeck)
                        {
                            if (cl1.BackThinNeck == null) return null;
                            return cl1.BackThinNeck.texture;
                        }
                        else
                        {
                            if (cl1.Back == null) return null;
                            return cl1.Back.texture;
                        }
                    }
                    return null;
                case E_LayerKind.ClotheFront:
                    var cl2 = layers.Where(x => x.Key == E_LayerType.Clothes).Where(x => x.Value is ClotheLayer).FirstOrDefault().Value as ClotheLayer;
                    if (cl2 != null)
                    {
                        if (isThinNeck)
                        {
                            if (cl2.FrontThinNeck == null) return null;
                            return cl2.FrontThinNeck.texture;
                        }
                        else
                        {
                            if (cl2.Front == null) return null;
                            return cl2.Front.texture;
                        }
                    }
                    return null;
                case E_LayerKind.FaceFront:
                    fl = layers.Where(x => x.Key == E_LayerType.Face).Where(x => x.Value is BackFrontLayers).FirstOrDefault().Value as BackFrontLayers;
                    if (fl == null) return null;
                    if (fl.Front == null) return null;
                    return fl.Front.texture;
                case E_LayerKind.EarsBack:
                    // Both ear kinds draw the same Front texture. The hair constraint decides
                    // where it goes: ForceEarsToFront hides the back slot, ForceEarsToBack hides
                    // the front slot, NoEars hides both, and any other value draws ears in both
                    // slots.
                    if (hairConstraintsOnEars == E_HairConstraintsOnEars.ForceEarsToFront || hairConstraintsOnEars == E_HairConstraintsOnEars.NoEars) return null;
                    var sl = layers.Where(x => x.Key == E_LayerType.Ears).FirstOrDefault().Value;
                    if (sl == null) return null;
                    return sl.Front.texture;
                case E_LayerKind.Detail:
                    sl = layers.Where(x => x.Key == E_LayerType.Details).FirstOrDefault().Value;
                    if (sl == null) return null;
                    if (sl.Front == null) return null;
                    return sl.Front.texture;
                case E_LayerKind.Mouth:
                    sl = layers.Where(x => x.Key == E_LayerType.Mouth).FirstOrDefault().Value;
                    if (sl == null) return null;
                    if (sl.Front == null) return null;
                    return sl.Front.texture;
                case E_LayerKind.Beard:
                    if (!layers.ContainsKey(E_LayerType.Beard)) return null;
                    sl = layers.Where(x => x.Key == E_LayerType.Beard).FirstOrDefault().Value;
                    if (sl == null) return null;
                    if (sl.Front == null) return null;
                    return sl.Front.texture;
                case E_LayerKind.Eyes:
                    sl = layers.Where(x => x.Key == E_LayerType.Eyes).FirstOrDefault().Value;
                    if (sl == null) return null;
                    if (sl.Front == null) return null;
                    return sl.Front.texture;
                case E_LayerKind.Nose:
                    sl = layers.Where(x => x.Key == E_LayerType.Nose).FirstOrDefault().Value;
                    if (sl == null) return null;
                    if (sl.Front == null) return null;
                    return sl.Front.texture;
                case E_LayerKind.EyeBrows:
                    sl = layers.Where(x => x.Key == E_LayerType.EyeBrows).FirstOrDefault().Value;
                    if (sl == null) return null;
                    if (sl.Front == null) return null;
                    return sl.Front.texture;
                case E_LayerKind.HairFront:
                    hl = layers.Where(x => x.Key == E_LayerType.Hair).Where(x => x.Value is HairLayer).FirstOrDefault().Value as HairLayer;
                    if (hl == null) return null;
                    if (hl.Front == null) return null;
                    return hl.Front.texture;
                case E_LayerKind.EarsFront:
                    if (hairConstraintsOnEars == E_HairConstraintsOnEars.ForceEarsToBack || hairConstraintsOnEars == E_HairConstraintsOnEars.NoEars) return null;
                    sl = layers.Where(x => x.Key == E_LayerType.Ears).FirstOrDefault().Value;
                    if (sl == null) return null;
                    return sl.Front.texture;
                default:
                    return null;
            }
        }
    }
}
