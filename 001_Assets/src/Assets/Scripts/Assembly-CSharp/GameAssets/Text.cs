/*
 * Holds one localized text entry read from XML attributes, with an Id and one string field per
 * language, and getText picks the string for a language code. The codes it accepts use hyphens
 * ("de-de"), while the matching fields use underscores (de_de). When the chosen string is missing
 * or empty, getText falls back to Russian, then English.
 */
using System.Xml.Serialization;
using UnityEngine;

namespace GameAssets
{
	public class Text
	{
		/// <summary>
		/// Key of the entry; ToString includes it so warnings can name the entry.
		/// </summary>
		[XmlAttribute]
		public string Id;

		[XmlAttribute]
		public string en;

		[XmlAttribute]
		public string ru;

		[XmlAttribute]
		public string de_de;

		[XmlAttribute]
		public string es_es;

		[XmlAttribute]
		public string en_gb;

		[XmlAttribute]
		public string ja;

		[XmlAttribute]
		public string zh_cn;

		[XmlAttribute]
		public string ko;

		[XmlAttribute]
		public string pt_br;

		[XmlAttribute]
		public string it_it;

		[XmlAttribute]
		public string fr_fr;

		[XmlAttribute]
		public string tr;

		[XmlAttribute]
		public string pt_pt;

		[XmlAttribute]
		public string nl_nl;

		[XmlAttribute]
		public string pl;

		[XmlAttribute]
		public string ms_my;

		[XmlAttribute]
		public string th;

		[XmlAttribute]
		public string id;

		[XmlAttribute]
		public string sv_se;

		[XmlAttribute]
		public string ar_sa;

		[XmlAttribute]
		public string bn;

		[XmlAttribute]
		public string no_no;

		[XmlAttribute]
		public string da;

		[XmlAttribute]
		public string vi;

		[XmlAttribute]
		public string fi;

		[XmlAttribute]
		public string en_ph;

		[XmlAttribute]
		public string fa;

		[XmlAttribute]
		public string en_ie;

		[XmlAttribute]
		public string uk;

		/// <summary>
		/// Maps the code to one field through the switch, then applies the fallback below, so
		/// callers get some text whenever ru or en is filled.
		/// </summary>
		public string getText(string lang)
		{
			string result = string.Empty;
			switch (lang) {
				// "en-us" reads the plain en field; there is no separate en_us field.
				case "en-us":
					result = en;
					break;

				case "de-de":
					result = de_de;
					break;

				case "es-es":
					result = es_es;
					break;

				case "en-gb":
					result = en_gb;
					break;

				case "ja":
					result = ja;
					break;

				case "zh-cn":
					result = zh_cn;
					break;

				case "ko":
					result = ko;
					break;

				case "pt-br":
					result = pt_br;
					break;

				case "it-it":
					result = it_it;
					break;

				case "fr-fr":
					result = fr_fr;
					break;

				case "ru":
					result = ru;
					break;

				case "tr":
					result = tr;
					break;

				case "pt-pt":
					result = pt_pt;
					break;

				case "nl-nl":
					result = nl_nl;
					break;

				case "pl":
					result = pl;
					break;

				case "ms-my":
					result = ms_my;
					break;

				case "th":
					result = th;
					break;

				case "id":
					result = id;
					break;

				case "sv-se":
					result = sv_se;
					break;

				case "ar-sa":
					result = ar_sa;
					break;

				case "bn":
					result = bn;
					break;

				case "no-no":
					result = no_no;
					break;

				case "da":
					result = da;
					break;

				case "vi":
					result = vi;
					break;

				case "fi":
					result = fi;
					break;

				case "en-ph":
					result = en_ph;
					break;

				case "fa":
					result = fa;
					break;

				case "en-ie":
					result = en_ie;
					break;

				case "uk":
					result = uk;
					break;

				// An unknown code logs an error but does not stop; result stays empty, so the
				// fallback still runs, e.g. "xx" returns ru when that is set.
				default:
					Debug.LogError("wrong language code: " + lang);
					break;
			}

			// Fallback order is ru first, then en; for example, "fi" with no Finnish text but both
			// ru and en present returns ru.
			if (string.IsNullOrEmpty(result)) {
				if (!string.IsNullOrEmpty(ru)) {
					result = ru;
				} else if (!string.IsNullOrEmpty(en)) {
					result = en;
				} else {
					// If ru and en are both empty too, a warning is logged and the selected
					// field's own value is returned, which may be null or empty.
					Debug.LogWarning(string.Format("string is empty: language={0}, textItem={1}", lang, this));
				}
			}
			return result;
		}

		/// <summary>
		/// Shows only Id, ru and en, the fields the fallback relies on.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[Text Id={0} ru={1} en={2} ...]", Id, ru, en);
		}
	}
}
