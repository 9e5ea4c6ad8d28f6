// English: What a portrait editor does for a man with PortraitAPI. | Français: Ce que fait un éditeur de portrait pour un homme avec PortraitAPI.
using Commons;
using PortraitAPI.Layers;
using PortraitAPI.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

var layers = new Dictionary<E_LayerType, SimpleLayer>();

foreach (E_LayerType layerType in Enum.GetValues<E_LayerType>())
{
    var owned = LayerManagement.GetTheseLayers<SimpleLayer>(E_Gender.Man, layerType);
    var all = LayerManagement.GetTheseLayers<SimpleLayer>(E_Gender.Man, layerType, false);
    // Layers of DLCs missing from OwnedDLCIds are left out of owned. Nothing here fills that list,
    // so every DLC layer prints as hidden.
    Console.WriteLine($"{layerType}: {string.Join(", ", all.Select(x => owned.Contains(x) ? x.FaceId : x.FaceId + " (hidden: DLC " + x.DLCId + " not owned)"))}");

    // Layer is null and both slider values are -1 when this gender has no layer of this type,
    // hence the ?. below.
    LayerInitializeResult init = LayerManagement.InitializeThisLayer(layerType, E_Gender.Man);
    Console.WriteLine($"  slider {init.CurrentValue}/{init.MaxValue}: {init.Layer?.FaceId}");
    layers[layerType] = init.Layer;
}

layers[E_LayerType.Face] = LayerManagement.GetNewVersionOfThisLayer(1, E_LayerType.Face, E_Gender.Man).Layer;
Console.WriteLine($"Face slider to 1: {layers[E_LayerType.Face].FaceId}");

HairLayersChangementResult hair = LayerManagement.GetNewVersionOfThisHairLayer(1, E_Gender.Man, layers[E_LayerType.Hair].FaceId, new List<string>(), true);
layers[E_LayerType.Hair] = hair.Layer;
Console.WriteLine($"Hair slider to 1: {hair.Layer.FaceId}, beard must follow: {hair.ShouldUpdateBeard}");
if (hair.ShouldUpdateBeard)
{
    LayerInitializeResult beards = LayerManagement.InitializeThisLayer(E_LayerType.Beard, E_Gender.Man, true, hair.Layer.FaceId);
    // MaxValue is the last slider index, so this picks the last beard the hair allows. The cast
    // holds because hair entries are read as HairLayer. The result itself is null when the hair
    // allows no beard.
    layers[E_LayerType.Beard] = LayerManagement.GetNewVersionOfThisBeardLayer(beards.MaxValue, E_Gender.Man, true, (HairLayer)hair.Layer)?.Layer;
    Console.WriteLine($"Beard locked to {hair.Layer.FaceId}, slider {beards.MaxValue}/{beards.MaxValue}: {layers[E_LayerType.Beard]?.FaceId}");
}

Print("Portrait", LayerManagement.CreateOneTextureFromMultipleTextures(layers));
Print("Silhouette", LayerManagement.CreateOneTextureFromMultipleTextures(layers, new Color(0, 0, 0, 1), new Color(1, 1, 1, 1)));

var textures = LayerManagement.GetTexturesByLayerKind(layers);
Console.WriteLine($"Kinds with a texture: {string.Join(", ", textures.Where(x => x.Value != null).Select(x => x.Key))}");

static void Print(string name, Color[,] pixels)
{
    Console.WriteLine($"{name}: {pixels.GetLength(0)}x{pixels.GetLength(1)}");
    foreach (var colour in pixels.Cast<Color>().GroupBy(x => (x.r, x.g, x.b, x.a)))
    {
        Console.WriteLine($"  {colour.Count()} pixels of colour {colour.Key}");
    }
}
