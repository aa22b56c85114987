/*
 * Drives the scene with scripted commands and checks the camera and AR setup. It covers the webcam
 * texture and the planes that fill the view, how a tracked target shows and hides its content, the
 * behaviour factory, and wiping saved preferences.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class CameraAndArTests : SceneTest {
		[Fact]
		public void J20_WebcamPlaysOnAPlaneThatFillsTheViewAndStopsOnQuit() {
			Start("wait 0.1");
			Material material = Find("webCamController").renderer.material;
			WebCamTexture webcam = (WebCamTexture)material.mainTexture;
			Assert.True(webcam.isPlaying);
			Assert.Equal(1280, webcam.requestedWidth);
			Assert.Equal(720, webcam.requestedHeight);
			// Both diagonal terms at -1 mean the _Rotation matrix turns the webcam image half a
			// turn.
			Assert.Equal(-1, material.GetMatrix("_Rotation").m00, 4);
			Assert.Equal(-1, material.GetMatrix("_Rotation").m11, 4);
			// Each plane sits one unit beyond the near clip plane, straight ahead on z.
			float distance = Get<Camera>("GyroCam").nearClipPlane + 1;
			foreach (string plane in new[] { "webCamController", "planeToScreen" }) {
				Transform t = Find(plane).transform;
				Assert.Equal(new Vector3(0, 0, distance), t.position);
				// This is the height that fills a 60° vertical view at that distance:
				// 2·tan(30°)·d. If the near plane is 0.3, d = 1.3 and the height is about 1.501,
				// so the 16:9 width is about 2.669.
				float height = 2 * Mathf.Tan(30 * Mathf.Deg2Rad) * distance;
				Assert.Equal(height, t.localScale.y, 4);
				Assert.Equal(height * 16 / 9, t.localScale.x, 4);
			}
			// Running an empty command script to its end must leave the webcam stopped.
			Game.Run(new StringReader(""));
			Assert.False(webcam.isPlaying);
		}

		[Fact]
		public void J21_TargetsShowWhenFoundAndTheFactoryGivesTheProjectsBehaviours() {
			Start("wait 0.1", "track ImageTarget found");
			Assert.True(Get<MeshRenderer>("targetContent").enabled);
			Assert.True(Get<BoxCollider>("targetContent").enabled);
			Assert.Contains("Trackable ImageTarget found", Output.ToString());
			Run("track ImageTarget lost");
			Assert.False(Get<MeshRenderer>("targetContent").enabled);
			Assert.False(Get<BoxCollider>("targetContent").enabled);

			// The target and word objects carry no visible mesh and no Text child, and the
			// mask-out renderer uses the mask material in both of its slots.
			Assert.Null(Get<MeshRenderer>("ImageTarget"));
			Assert.Null(Get<MeshFilter>("ImageTarget"));
			Assert.Null(Get<MeshRenderer>("word"));
			Assert.Null(Find("word").transform.FindChild("Text"));
			Material mask = Get<MaskOutBehaviour>("maskOut").maskMaterial;
			Assert.Equal(new[] { mask, mask }, Get<MeshRenderer>("maskOut").sharedMaterials);

			// Each factory method must return the project's concrete behaviour, not only the
			// abstract type it declares.
			IBehaviourComponentFactory factory = BehaviourComponentFactory.Instance;
			GameObject go = new GameObject("made");
			Assert.IsType<ImageTargetBehaviour>(factory.AddImageTargetBehaviour(go));
			Assert.IsType<MarkerBehaviour>(factory.AddMarkerBehaviour(go));
			Assert.IsType<MultiTargetBehaviour>(factory.AddMultiTargetBehaviour(go));
			Assert.IsType<CylinderTargetBehaviour>(factory.AddCylinderTargetBehaviour(go));
			Assert.IsType<WordBehaviour>(factory.AddWordBehaviour(go));
			Assert.IsType<VirtualButtonBehaviour>(factory.AddVirtualButtonBehaviour(go));
			Assert.IsType<TurnOffBehaviour>(factory.AddTurnOffBehaviour(go));
			Assert.IsType<MaskOutBehaviour>(factory.AddMaskOutBehaviour(go));
		}

		[Fact]
		public void J22_DeleteAllWipesSavedPreferencesAndUvTestShiftsV() {
			Start("wait 0.1", Play);
			Assert.True(PlayerPrefs.HasKey("savedWindDirection"));
			// Here Start with true wipes preferences first, so Play goes straight to the HUD
			// instead of the continue prompt.
			string screen = Start(true, "wait 0.1", Play);
			Assert.Contains("menuPanelManager: 4 UI_GameHUDController", screen);
			Assert.Equal(new[] { 0.5f, 0.5f, 1.5f, 1.5f }, Get<SkinnedMeshRenderer>("messhUVTest").sharedMesh.uv.Select(uv => uv.y));
			Assert.Contains("1_1", Output.ToString());
		}
	}
}
