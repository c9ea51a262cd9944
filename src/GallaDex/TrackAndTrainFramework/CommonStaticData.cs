/*
 * Static helpers for the framework: arrow rotations about the Z axis, file input and output in
 * Application.persistentDataPath, and small string and button utilities. Every file method joins
 * the name onto that folder with a slash. The texture methods add .png themselves, and the text
 * methods take the name as given.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using System;
using System.Text;

namespace GallaDex.TrackAndTrainFramework
{
	public class CommonStaticData : MonoBehaviour {

		public const int totaalNumberOfTrackParts = 120;

		public class RotateRailSwitchData
		{
			public BBRotateRailSwitch bBRotateRailSwitchScript;
			public BBRotateRailSwitch.SwitchState switchState;
			public int positionIdx;
		}

		/// <summary>
		/// reverseMode swaps opposite directions, so Up gives the Down rotation and Left gives
		/// Right. A value outside the enum reaches default and leaves the rotation unchanged.
		/// </summary>
		public static void rotateTransform(RotateState rot, Transform toRotate, bool reverseMode)
		{

            if (reverseMode)
            {
                switch (rot)
                {
                    case RotateState.Down:
                        toRotate.rotation = arrowRotationUp;
                        break;

                    case RotateState.Up:
                        toRotate.rotation = arrowRotationDown;
                        break;

                    case RotateState.Right:
                        toRotate.rotation = arrowRotationleft;
                        break;

                    case RotateState.Left:
                        toRotate.rotation = arrowRotationRight;
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (rot)
                {
                    case RotateState.Down:
                        toRotate.rotation = arrowRotationDown;
                        break;

                    case RotateState.Up:
                        toRotate.rotation = arrowRotationUp;
                        break;

                    case RotateState.Right:
                        toRotate.rotation = arrowRotationRight;
                        break;

                    case RotateState.Left:
                        toRotate.rotation = arrowRotationleft;
                        break;
                    default:
                        break;
                }
            }
			

		}

		/// <summary>
		/// Each direction adds about -90 degrees about Z: Up is 0, Right -90, Down -180 and Left
		/// -270. Here 0.7 stands near sin 45 and cos 45.
		/// </summary>
		public static Quaternion arrowRotationUp = new Quaternion(0, 0, 0, 1);
		public static Quaternion arrowRotationRight = new Quaternion(0, 0, -0.7f, 0.7f);
		public static Quaternion arrowRotationDown = new Quaternion(0, 0, -1, 0);
		public static Quaternion arrowRotationleft = new Quaternion(0, 0, -.7f, -.7f);

		/// <summary>
		/// Each value times -90 gives its Z angle; for example Down is 2, so -180.
		/// </summary>
		public enum RotateState
		{
			Up = 0,
			Right,
			Down,
			Left
		}

		/// <summary>
		/// Returns null when the .png file is missing. Otherwise LoadImage replaces the 4x4
		/// placeholder with the decoded image at its own size.
		/// </summary>
		public static Texture2D getTextureFromFile(string _fileName)
		{

			Texture2D toReturn = null;

			if (_fileExists(_fileName + ".png"))
			{
				toReturn = new Texture2D(4, 4);
				toReturn.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + _fileName + ".png"));
			}


			return toReturn;
		}
		/// <summary>
		/// Both overloads add .png and overwrite any existing file; this one writes the bytes as
		/// given.
		/// </summary>
		public static void saveTexure(string _name, byte[] data)
		{
			File.WriteAllBytes(Application.persistentDataPath + "/" + _name + ".png", data);
		}
		public static void saveTexure(string _name, Texture2D data)
		{
			byte[] png = data.EncodeToPNG();
			File.WriteAllBytes(Application.persistentDataPath + "/" + _name + ".png", png);
		}
		/// <summary>
		/// WriteLine adds a line break, so reading the file back gives the value followed by a
		/// newline.
		/// </summary>
		public static void saveStringToFile(string fileName, string val)
		{
			StreamWriter writer = new StreamWriter(Application.persistentDataPath + "/" + fileName);
			writer.WriteLine(val);
			writer.Close();
		}

		/// <summary>
		/// Reads the whole file, not only its first line, and throws if the file is missing.
		/// </summary>
		public static string readOneLineFromFile(string fileName)
		{
			return File.ReadAllText(Application.persistentDataPath + "/" + fileName);
		}

		/// <summary>
		/// Writes one entry per line and overwrites the file. getStringList reads the entries back
		/// in the same order, and an empty list round-trips as an empty list.
		/// </summary>
		public static void saveStringList(List<string> dataList, string fileName)
		{
			File.WriteAllLines(Application.persistentDataPath + "/" + fileName, dataList.ToArray());

		}

		public static List<string> getStringList(string fileName)
		{
			List<string> values = new List<string>();

			// The files are stored one line at the time,
			// so to recive the track we need to read theme one line at the time.
			using (var sr = new StreamReader(Application.persistentDataPath + "/" + fileName))
			{
				String line;
				while ((line = sr.ReadLine()) != null)
				{

					values.Add(line);
				}
			}

			return values;
		}

		public static bool _fileExists(string fileName)
		{

			return File.Exists(Application.persistentDataPath + "/" + fileName);

		}



		/// <summary>
		/// Returns full paths of files directly in the folder, without subfolders.
		/// </summary>
		public static String[] getAllDirFiles()
		{

			return System.IO.Directory.GetFiles(Application.persistentDataPath + "/");
		}

		public static void deleteFile(string fileName)
		{
			File.Delete(Application.persistentDataPath + "/" + fileName);
		}

		/// <summary>
		/// A missing first starts the result at index 0, and a missing second runs it to the end.
		/// For example, '[' and ']' on a[bc]d give val1=1 and val2=4, so Substring(2, 2) returns
		/// bc. If second comes at or before first, the length is negative and Substring throws.
		/// </summary>
		public static string getValueBetweenChar(char first, char second, string completeString)
		{
			int val1 = -1;
			int val2 = completeString.Length;

			 if (completeString.IndexOf(first) != -1)
			{
				val1 = completeString.IndexOf(first);
			}
			if (completeString.IndexOf(second) != -1)
			{
				val2 = completeString.IndexOf(second);
			}

			return completeString.Substring(val1 + 1, val2 - val1-1);
		}	

		/// <summary>
		/// Either component may be absent, and a null object is ignored.
		/// </summary>
		public static void setButton(GameObject go, bool wantActive)
		{

			if (go == null) { return; }

			Button button = go.GetComponent<Button>();

			if (button)
			{
				button.interactable = wantActive;
			}

			BBUIButtonMessageForUUI buttonMessage = go.GetComponent<BBUIButtonMessageForUUI>();

			if (buttonMessage)
			{

				buttonMessage.enabled = wantActive;
			}
		}

		public static void setButtonList(Button[] buttons, bool wantActive)
		{

			foreach (Button _button in buttons)
			{
				setButton(_button.gameObject, wantActive);
			}

		}

		/// <summary>
		/// Keeps only ASCII a-z, A-Z and 0-9, so Track #1! becomes Track1.
		/// </summary>
		public static string RemoveNonAlphanumeric(string text)
		{
			StringBuilder sb = new StringBuilder(text.Length);

			for (int i = 0; i < text.Length; i++)
			{
				char character = text[i];

				if ((character > 96 && character < 123) || (character > 64 && character < 91) || (character > 47 && character < 58))
					sb.Append(text[i]);
			}
			return sb.ToString();
		}
	}
}
