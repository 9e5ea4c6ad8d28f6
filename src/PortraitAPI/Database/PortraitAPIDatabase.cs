using Commons;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PortraitAPI.Database
{
    /// <summary>
    /// English: The layers of one gender, by layer type.
    /// Français: Les layers d'un genre, par type de layer.
    /// </summary>
    public class LayersByGender
    {
        public E_Gender Gender { get; set; }
        public Dictionary<E_LayerType, List<SimpleLayer>> Layers { get; set; }
    }

    /// <summary>
    /// English: Reads the layers definitions file (Resources/LayersDefinitions.json).
    /// Français: Lit le fichier de définition des layers (Resources/LayersDefinitions.json).
    /// </summary>
    public static class PortraitAPIDatabase
    {
        static JObject definitions;

        /// <summary>
        /// Parsed on first use and then kept for the life of the program, so edits to the file
        /// after that are not seen.
        /// </summary>
        internal static JObject Definitions => definitions ??= JObject.Parse(Resources.Load<TextAsset>("LayersDefinitions").text);

        /// <summary>
        /// English: Returns the layers of the man and of the woman, in the file's order; each sprite is loaded from its resource path.
        /// Français: Renvoie les layers de l'homme et de la femme, dans l'ordre du fichier ; chaque sprite est chargé depuis son chemin de ressource.
        /// </summary>
        public static List<LayersByGender> LayersDefinitionsToList()
        {
            // The converter lets every sprite field in the file be a resource path string instead
            // of an object.
            JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new SpriteConverter() } });

            // Only Man and Woman are read; Any has no entry in the file. Keys under each gender
            // must be E_LayerType names, and types absent from the file are absent from the
            // dictionary.
            return new[] { E_Gender.Man, E_Gender.Woman }.Select(gender => new LayersByGender
            {
                Gender = gender,
                Layers = Definitions["Layers"][gender.ToString()].ToObject<Dictionary<E_LayerType, JArray>>().ToDictionary(
                    type => type.Key,
                    type => type.Value.Select(layer => (SimpleLayer)layer.ToObject(LayerClass(type.Key), serializer)).ToList())
            }).ToList();
        }

        /// <summary>
        /// Any type not listed is read as a plain SimpleLayer, and extra fields in its JSON are
        /// dropped. A new layer subclass needs a case here, and casts such as (HairLayer) rely on
        /// it.
        /// </summary>
        static Type LayerClass(E_LayerType layerType)
        {
            switch (layerType)
            {
                case E_LayerType.Hair:
                    return typeof(HairLayer);
                case E_LayerType.Face:
                    return typeof(FaceLayer);
                case E_LayerType.Clothes:
                    return typeof(ClotheLayer);
                case E_LayerType.Beard:
                    return typeof(BeardLayers);
                default:
                    return typeof(SimpleLayer);
            }
        }

        class SpriteConverter : JsonConverter<Sprite>
        {
            public override Sprite ReadJson(JsonReader reader, Type objectType, Sprite existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                // The JSON value is a path relative to Resources, without extension.
                return Resources.Load<Sprite>((string)reader.Value);
            }

            public override void WriteJson(JsonWriter writer, Sprite value, JsonSerializer serializer)
            {
                // Read-only: serializing a layer back to JSON throws.
                throw new NotSupportedException();
            }
        }
    }
}
