// Stand-in for Unity's UI image (UnityEngine.UI), the pointer handlers of UnityEngine.EventSystems,
// and Unity Ads (UnityEngine.Advertisements). No ad service is reached: the ads stand-in only records
// and prints what is asked of it, and holds one video from Initialize until it is shown.
using System;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool videoReady;

		public static bool isSupported => true;

		public static void Initialize(string gameId)
		{
			videoReady = true;
			Console.WriteLine("Unity Ads: initialized with game id " + gameId + ", video loaded");
		}

		public static bool IsReady() => videoReady;

		public static void Show()
		{
			videoReady = false;
			Console.WriteLine("Unity Ads: video shown");
		}
	}
}
