/*
 * Tests LayerManagement against the Resources definitions file, whose man data holds three hairs,
 * beards tied to hair ids and a clothe of DLC 1. The helpers turn results into ids, tuples or
 * pixel rows so that each Assert.Equal checks a whole case. The painting tests build their own
 * sprites, each with a few bottom-row pixels set, and check which layer wins each pixel.
 */
using Commons;
using PortraitAPI.Layers;
using PortraitAPI.Misc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace PortraitAPI.Tests
{
    // One class: the tests run one after another, so the DLC test's OwnedDLCIds races no other test.
    public class LayerManagementTests
    {
        static readonly Color Red = new Color(1, 0, 0, 1);
        static readonly Color Blue = new Color(0, 0, 1, 1);
        static readonly Color Black = new Color(0, 0, 0, 1);
        static readonly Color White = new Color(1, 1, 1, 1);
        /// <summary>
        /// The default Color has all channels at 0, the value every pixel of a new Texture2D starts
        /// with, so it marks an unpainted pixel.
        /// </summary>
        static readonly Color Clear = new Color();

        static List<string> Ids(E_Gender gender, E_LayerType layerType, bool removeUnavailableLayersFromMissingDLC = true)
        {
            return LayerManagement.GetTheseLayers<SimpleLayer>(gender, layerType, removeUnavailableLayersFromMissingDLC).Select(x => x.FaceId).ToList();
        }

        /// <summary>
        /// Folds a result into one tuple; a null layer gives a null id.
        /// </summary>
        static (string, int, int) Values(LayerInitializeResult result)
        {
            return (result.Layer?.FaceId, result.MaxValue, result.CurrentValue);
        }

        /// <summary>
        /// Indexes the owned man hairs, so index 1 is m_hair_2.
        /// </summary>
        static HairLayer ManHair(int index)
        {
            return LayerManagement.GetTheseLayers<HairLayer>(E_Gender.Man, E_LayerType.Hair)[index];
        }

        // A sprite of the portrait's size with the given pixels of the bottom row painted.
        static Sprite Paint(Color color, params int[] xs)
        {
            // The sprite takes the portrait's size from the definitions file, and the pixels not
            // listed stay Clear; BottomRow reads x up to 5, so the portrait must be at least 6
            // pixels wide.
            TexturesData data = PortraitAPIManager.GetTexturesData();
            var texture = new Texture2D(data.Width, data.Height);
            foreach (int x in xs)
            {
                texture.SetPixel(x, 0, color);
            }
            return Sprite.Create(texture, new Rect(0, 0, data.Width, data.Height), new Vector2(0.5f, 0.5f));
        }

        static Color[] BottomRow(Color[,] pixels)
        {
            return Enumerable.Range(0, 6).Select(x => pixels[x, 0]).ToArray();
        }

        [Fact]
        public void GetTheseLayers_LeavesOutLayersOfDLCsNotOwned()
        {
            // Without DLC 1 only m_clothe_1 is given, and passing false keeps m_clothe_2.
            Assert.Equal(new[] { "m_clothe_1" }, Ids(E_Gender.Man, E_LayerType.Clothes));
            Assert.Equal(new[] { "m_clothe_1", "m_clothe_2" }, Ids(E_Gender.Man, E_LayerType.Clothes, false));
            PortraitAPIManager.OwnedDLCIds.Add(1);
            try
            {
                Assert.Equal(new[] { "m_clothe_1", "m_clothe_2" }, Ids(E_Gender.Man, E_LayerType.Clothes));
            }
            finally
            {
                // Clear empties the whole list, so later tests run with no DLC owned.
                PortraitAPIManager.OwnedDLCIds.Clear();
            }

            // Any gives the man's hairs followed by the woman's, while for Clothes it gives just
            // the man's list.
            Assert.Equal(Ids(E_Gender.Man, E_LayerType.Hair).Concat(Ids(E_Gender.Woman, E_LayerType.Hair)), Ids(E_Gender.Any, E_LayerType.Hair));
            Assert.Equal(Ids(E_Gender.Man, E_LayerType.Clothes), Ids(E_Gender.Any, E_LayerType.Clothes));
            Assert.False(LayerManagement.IsTheseLayersAvailableForThisGender(E_Gender.Woman, E_LayerType.Beard));
            // Indices 0 to 2 are valid for the three man hairs.
            Assert.True(LayerManagement.IsThisIndexAvailable(E_Gender.Man, E_LayerType.Hair, 2));
            Assert.False(LayerManagement.IsThisIndexAvailable(E_Gender.Man, E_LayerType.Hair, 3));
        }

        [Fact]
        public void InitializeThisLayer_GivesFirstLayerAndSliderBounds()
        {
            // The slider's top value is the last index, 2 for three hairs, and it starts at 0.
            Assert.Equal(("m_hair_1", 2, 0), Values(LayerManagement.InitializeThisLayer(E_LayerType.Hair, E_Gender.Man)));
            // -1 for both values and a null layer mark a type with no layers for that gender.
            Assert.Equal((null, -1, -1), Values(LayerManagement.InitializeThisLayer(E_LayerType.Beard, E_Gender.Woman)));
            // Locked to m_hair_2, only that hair's beards count: two of them, the first being
            // m_beard_2.
            Assert.Equal(("m_beard_2", 1, 0), Values(LayerManagement.InitializeThisLayer(E_LayerType.Beard, E_Gender.Man, true, "m_hair_2")));
            Assert.Equal((null, -1, -1), Values(LayerManagement.InitializeThisLayer(E_LayerType.Beard, E_Gender.Man, true, "m_hair_3")));
        }

        [Fact]
        public void GetNewVersionOfThisLayer_GivesTheValueThLayer()
        {
            Assert.Equal("m_face_2", LayerManagement.GetNewVersionOfThisLayer(1, E_LayerType.Face, E_Gender.Man).Layer.FaceId);
            // The whole result is null when the type has no layers.
            Assert.Null(LayerManagement.GetNewVersionOfThisLayer(0, E_LayerType.Beard, E_Gender.Woman));
        }

        [Fact]
        public void GetNewVersionOfThisHairLayer_SaysWhetherTheBeardMustFollow()
        {
            bool ShouldUpdateBeard(int value, bool doesLockBeardToFaceIds, params string[] unauthorizedToHaveBeard)
            {
                return LayerManagement.GetNewVersionOfThisHairLayer(value, E_Gender.Man, "m_hair_1", unauthorizedToHaveBeard.ToList(), doesLockBeardToFaceIds).ShouldUpdateBeard;
            }

            Assert.Equal("m_hair_2", LayerManagement.GetNewVersionOfThisHairLayer(1, E_Gender.Man, "m_hair_1", new List<string>(), true).Layer.FaceId);
            // Value 0 keeps m_hair_1, so nothing changes.
            Assert.False(ShouldUpdateBeard(0, true));
            Assert.True(ShouldUpdateBeard(1, true));
            // Unlocked, the beard follows only if the old or the new hair is barred from having a
            // beard, as the next two cases show.
            Assert.False(ShouldUpdateBeard(1, false));
            Assert.True(ShouldUpdateBeard(1, false, "m_hair_2"));
            Assert.True(ShouldUpdateBeard(1, false, "m_hair_1"));
        }

        [Fact]
        public void GetNewVersionOfThisBeardLayer_PicksAmongTheHairsBeardsWhenLocked()
        {
            // Among m_hair_2's beards, m_beard_2 and m_beard_3, value 1 picks the second.
            Assert.Equal("m_beard_3", LayerManagement.GetNewVersionOfThisBeardLayer(1, E_Gender.Man, true, ManHair(1)).Layer.FaceId);
            Assert.Null(LayerManagement.GetNewVersionOfThisBeardLayer(0, E_Gender.Man, true, ManHair(2)));
            // Unlocked, the value indexes every man beard.
            Assert.Equal("m_beard_1", LayerManagement.GetNewVersionOfThisBeardLayer(0, E_Gender.Man, false, ManHair(1)).Layer.FaceId);
        }

        [Fact]
        public void CreateOneTextureFromMultipleTextures_PaintsKindsInDrawingOrder()
        {
            // Bottom-row pixels: face at x 0 and 1, ears at 2 and 5, hair at 0 and 2, clothes at 3
            // and, for a thin neck, at 4.
            var layers = new Dictionary<E_LayerType, SimpleLayer>
            {
                [E_LayerType.Face] = new FaceLayer { Front = Paint(Red, 0, 1) },
                [E_LayerType.Ears] = new SimpleLayer { Front = Paint(Red, 2, 5) },
                [E_LayerType.Hair] = new HairLayer { Front = Paint(Blue, 0, 2) },
                [E_LayerType.Clothes] = new ClotheLayer { Front = Paint(Red, 3), FrontThinNeck = Paint(Red, 4) }
            };

            // At x 0 the hair covers the face, at x 2 the ears cover the hair, and x 4 stays Clear
            // because the face has a normal neck.
            Assert.Equal(new[] { Blue, Red, Red, Red, Clear, Red }, BottomRow(LayerManagement.CreateOneTextureFromMultipleTextures(layers)));
            // With both colours given, every covered pixel becomes Black and every empty one
            // White.
            Assert.Equal(new[] { Black, Black, Black, Black, White, Black }, BottomRow(LayerManagement.CreateOneTextureFromMultipleTextures(layers, Black, White)));
            // Giving only forVoidColor fills the empty pixels and leaves the others with their own
            // colours.
            Assert.Equal(new[] { Blue, Red, Red, Red, White, Red }, BottomRow(LayerManagement.CreateOneTextureFromMultipleTextures(layers, forVoidColor: White)));

            layers[E_LayerType.Face] = new FaceLayer { Front = Paint(Red, 0, 1), IsThinNeck = true };
            layers[E_LayerType.Hair] = new HairLayer { Front = Paint(Blue, 0, 2), HairConstraintsOnEars = E_HairConstraintsOnEars.NoEars };
            // The thin neck swaps the clothes to x 4 and NoEars drops the ears, so hair shows at x
            // 2 and x 5 is empty.
            Assert.Equal(new[] { Blue, Red, Blue, Clear, Red, Clear }, BottomRow(LayerManagement.CreateOneTextureFromMultipleTextures(layers)));
        }

        [Fact]
        public void GetTexturesByLayerKind_GivesEachKindItsTexture()
        {
            Sprite ears = Paint(Red, 2);
            var layers = new Dictionary<E_LayerType, SimpleLayer>
            {
                [E_LayerType.Ears] = new SimpleLayer { Front = ears },
                [E_LayerType.Hair] = new HairLayer { HairConstraintsOnEars = E_HairConstraintsOnEars.ForceEarsToBack }
            };

            Dictionary<E_LayerKind, Texture2D> textures = LayerManagement.GetTexturesByLayerKind(layers);

            // Every kind is present as a key, in enum order, and kinds with no layer map to null.
            Assert.Equal(Enum.GetValues<E_LayerKind>(), textures.Keys);
            // ForceEarsToBack moves the ears' front sprite to EarsBack and leaves EarsFront empty.
            Assert.Same(ears.texture, textures[E_LayerKind.EarsBack]);
            Assert.Null(textures[E_LayerKind.EarsFront]);
            Assert.Null(textures[E_LayerKind.Beard]);

            // With no ears layer, both ear kinds are null whatever the hair's constraint.
            textures = LayerManagement.GetTexturesByLayerKind(new Dictionary<E_LayerType, SimpleLayer> { [E_LayerType.Hair] = new HairLayer() });
            Assert.Null(textures[E_LayerKind.EarsBack]);
            Assert.Null(textures[E_LayerKind.EarsFront]);
        }
    }
}
