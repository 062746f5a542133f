/*
 * Opens help content for a numeric context id, held as a single shared instance built on first
 * use. ShowContextHelp returns at once for negative ids, then reads a setting through
 * SelfInstanceHolder417.fcsq; if the result is nonzero it looks the id up in the helpPages table
 * and starts a process on a path under helpRoot, and if it is zero it hands the id to ShowHelpFile
 * with HelpNavigator.TopicId. The constructor fills helpRoot and the id table once, so every later
 * call reads the same state. InstallDirectory is separate from this flow and builds a path from
 * registry data with a fallback.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class HelpService
	{
		/// <summary>
		/// Set once in the constructor from StaticHolder0123.doik() and used by OpenHelpPage as the
		/// first part of every path it passes to StaticHolder1515.cnrl.
		/// </summary>
		private readonly string helpRoot;

		/// <summary>
		/// Maps context ids to decoded page names; filled once in the constructor and only read by
		/// ShowContextHelp.
		/// </summary>
		private Dictionary<int, string> helpPages;

		/// <summary>
		/// The static initializer calls the private constructor once, the first time the type is
		/// used. Any exception in the constructor, such as a duplicate key in the id table,
		/// therefore surfaces as a type initialization failure.
		/// </summary>
		public static HelpService Instance { get; } = new HelpService();

		/// <summary>
		/// Each read recomputes the path; nothing is cached between calls.
		/// </summary>
		public string InstallDirectory
		{
			get
			{
				try
				{
					// Reads a value under RegistryHive.CurrentVersionRoot using two decoded
					// strings, with null passed as the last argument.
					string resourcePath = SelfInstanceHolder036.fbpi(RegistryHive.CurrentVersionRoot, StringResourceDecoder.Decrypt("", 58409), StringResourceDecoder.Decrypt("", 62136), null);
					// When the lookup gave null, RegistrySettings.InstallId is used instead, so
					// the next step always receives one of the two values.
					resourcePath = ((resourcePath != null) ? resourcePath : RegistrySettings.InstallId);
					// Combines a decoded prefix, the resolved value and the decoded 62310 string;
					// the same 62310 string is reused in the fallback path below.
					return StaticInstanceHolder421.crca(StringResourceDecoder.Decrypt("", 61002), resourcePath, StringResourceDecoder.Decrypt("", 62310));
				}
				catch (FileNotFoundException e)
				{
					// Only FileNotFoundException is handled here; any other exception from the
					// steps above propagates to the caller.
					SingletonHolder0275.LogException(e);
					string value = Slot153.cotu(RegistrySettings.InstallId, StringResourceDecoder.Decrypt("", 62310));
					// Returns value when Slot243.cpas(value) is true; otherwise it returns the
					// bare decoded 62310 string.
					return (!Slot243.cpas(value)) ? StringResourceDecoder.Decrypt("", 62310) : value;
				}
			}
		}

		public string ResolveHelpUrl() => null;

		/// <summary>
		/// The path argument is not read on the warning branch; it is forwarded only when the call
		/// to fcso is made.
		/// </summary>
		private void ShowHelpFile(Control control, HelpNavigator command, string path)
		{
			string url = ResolveHelpUrl();
			// The check on the url chooses the branch: when Slot243.cpas(url) is false, a warning
			// box with a single OK button is shown instead of opening help.
			if (!Slot243.cpas(url))
			{
				// The message text is built by fcsk from three parts, with the url as the last
				// one, so the warning includes the value that failed the check.
				SingletonHolder3976.dbpt(SelfInstanceHolder414.fcsk(SelfHolder3253.dwuu(), SelfInstanceHolder413.fcsi(), url), SelfInstanceHolder415.fcsm(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				// Control, url, navigator and path are passed on in that order; ShowContextHelp
				// always supplies HelpNavigator.TopicId.
				SelfInstanceHolder416.fcso(control, url, command, path);
			}
		}

		/// <summary>
		/// Both branches build and start a process in the same three setup steps; they differ only
		/// in the second argument to cnrl, which is either the given file or a decoded fixed name.
		/// </summary>
		private void OpenHelpPage(string file)
		{
			string text = helpRoot;
			// When SingletonHolder2215.cnwv(file) is false, the caller's file name is used;
			// otherwise the decoded 62604 name is opened instead.
			if (!SingletonHolder2215.cnwv(file))
			{
				ProcessStartInfo processStartInfo = InstanceHolder0499.crnc();
				InstanceHolder0549.crnm(processStartInfo, SingletonHolder1515.cnrl(text, file));
				// Both branches pass true here. A change to process setup has to be made in both
				// branches to stay consistent.
				InstanceHolder0509.crne(processStartInfo, true);
				InstanceHolder3257.csik(processStartInfo);
			}
			else
			{
				ProcessStartInfo processStartInfo2 = InstanceHolder0499.crnc();
				// The fallback branch still combines with helpRoot, so it opens a fixed name under
				// the same root.
				InstanceHolder0549.crnm(processStartInfo2, SingletonHolder1515.cnrl(text, StringResourceDecoder.Decrypt("", 62604)));
				InstanceHolder0509.crne(processStartInfo2, true);
				InstanceHolder3257.csik(processStartInfo2);
			}
		}

		public void ShowContextHelp(Control control, int id)
		{
			// A negative id leaves the method before any setting is read or any page is opened.
			if (id < 0)
			{
				return;
			}
			// The setting read uses default(RegistryHive), two decoded strings and 1 as the last
			// argument; a result of exactly 0 selects the topic-id path at the end, and any other
			// result uses the page table.
			bool flag = SelfInstanceHolder417.fcsq(default(RegistryHive), StringResourceDecoder.Decrypt("", 60798), StringResourceDecoder.Decrypt("", 62123), 1) == 0;
			if (!flag)
			{
				string value = null;
				// The lookup fills value through the ref argument. For example, ids 16648, 16649
				// and 16650 all map to the decoded 61160 entry, so each opens the same page.
				if (SelfHolder489.dvuq(helpPages, id, ref value))
				{
					OpenHelpPage(value);
					return;
				}
				// An id missing from the table is passed to cntp with a decoded string as a
				// one-element argument array, and no page is opened.
				SingletonHolder1795.cntp(StringResourceDecoder.Decrypt("", 60500), new object[] { id });
				return;
			}
			// The id is passed by ref to cqta, and its result becomes the path argument for
			// ShowHelpFile.
			ShowHelpFile(control, HelpNavigator.TopicId, StaticInstanceHolder304.cqta(ref id));
		}

		/// <summary>
		/// The private constructor is only reachable through Instance, so helpRoot and the table
		/// are built once per process.
		/// </summary>
		private HelpService()
		{
			helpRoot = StaticHolder0123.doik();
			// The collection initializer calls Add for each pair, so listing a key twice throws at
			// construction. Keys need not be in order, as with 16687 and 16688. Values may repeat:
			// 0 and 13000 both use the decoded 60717 entry, and 16646 and 16655 both use the 58124
			// entry.
			helpPages = new Dictionary<int, string>
			{
				{ -2, StringResourceDecoder.Decrypt("", 61820) },
				{ -1, StringResourceDecoder.Decrypt("", 59400) },
				{ 0, StringResourceDecoder.Decrypt("", 60717) },
				{ 340, StringResourceDecoder.Decrypt("", 60012) },
				{ 342, StringResourceDecoder.Decrypt("", 60202) },
				{ 345, StringResourceDecoder.Decrypt("", 58887) },
				{ 347, StringResourceDecoder.Decrypt("", 62047) },
				{ 348, StringResourceDecoder.Decrypt("", 63122) },
				{ 350, StringResourceDecoder.Decrypt("", 57445) },
				{ 9700, StringResourceDecoder.Decrypt("", 63258) },
				{ 9701, StringResourceDecoder.Decrypt("", 58293) },
				{ 10000, StringResourceDecoder.Decrypt("", 57580) },
				{ 16687, StringResourceDecoder.Decrypt("", 57437) },
				{ 10001, StringResourceDecoder.Decrypt("", 59827) },
				{ 10002, StringResourceDecoder.Decrypt("", 58101) },
				{ 10005, StringResourceDecoder.Decrypt("", 57999) },
				{ 10009, StringResourceDecoder.Decrypt("", 60385) },
				{ 10010, StringResourceDecoder.Decrypt("", 59397) },
				{ 10011, StringResourceDecoder.Decrypt("", 59097) },
				{ 10012, StringResourceDecoder.Decrypt("", 58671) },
				{ 10015, StringResourceDecoder.Decrypt("", 60274) },
				{ 10016, StringResourceDecoder.Decrypt("", 61067) },
				{ 10020, StringResourceDecoder.Decrypt("", 58855) },
				{ 10024, StringResourceDecoder.Decrypt("", 62987) },
				{ 10026, StringResourceDecoder.Decrypt("", 61204) },
				{ 10027, StringResourceDecoder.Decrypt("", 61758) },
				{ 10028, StringResourceDecoder.Decrypt("", 58744) },
				{ 10029, StringResourceDecoder.Decrypt("", 59945) },
				{ 10034, StringResourceDecoder.Decrypt("", 59261) },
				{ 10036, StringResourceDecoder.Decrypt("", 60688) },
				{ 10037, StringResourceDecoder.Decrypt("", 62145) },
				{ 10038, StringResourceDecoder.Decrypt("", 62067) },
				{ 10039, StringResourceDecoder.Decrypt("", 63032) },
				{ 10040, StringResourceDecoder.Decrypt("", 62784) },
				{ 10041, StringResourceDecoder.Decrypt("", 58900) },
				{ 10043, StringResourceDecoder.Decrypt("", 59423) },
				{ 10044, StringResourceDecoder.Decrypt("", 57667) },
				{ 10045, StringResourceDecoder.Decrypt("", 58151) },
				{ 10049, StringResourceDecoder.Decrypt("", 58256) },
				{ 10050, StringResourceDecoder.Decrypt("", 61968) },
				{ 10051, StringResourceDecoder.Decrypt("", 57966) },
				{ 10052, StringResourceDecoder.Decrypt("", 57600) },
				{ 10053, StringResourceDecoder.Decrypt("", 62450) },
				{ 10054, StringResourceDecoder.Decrypt("", 62829) },
				{ 10055, StringResourceDecoder.Decrypt("", 57593) },
				{ 10065, StringResourceDecoder.Decrypt("", 60977) },
				{ 10066, StringResourceDecoder.Decrypt("", 57629) },
				{ 10068, StringResourceDecoder.Decrypt("", 59774) },
				{ 10071, StringResourceDecoder.Decrypt("", 60662) },
				{ 10073, StringResourceDecoder.Decrypt("", 63355) },
				{ 10079, StringResourceDecoder.Decrypt("", 63647) },
				{ 10080, StringResourceDecoder.Decrypt("", 59566) },
				{ 10082, StringResourceDecoder.Decrypt("", 59526) },
				{ 10085, StringResourceDecoder.Decrypt("", 61807) },
				{ 10086, StringResourceDecoder.Decrypt("", 58076) },
				{ 10087, StringResourceDecoder.Decrypt("", 62122) },
				{ 10088, StringResourceDecoder.Decrypt("", 60937) },
				{ 10089, StringResourceDecoder.Decrypt("", 63734) },
				{ 10096, StringResourceDecoder.Decrypt("", 62586) },
				{ 10097, StringResourceDecoder.Decrypt("", 57701) },
				{ 10100, StringResourceDecoder.Decrypt("", 58434) },
				{ 10200, StringResourceDecoder.Decrypt("", 57558) },
				{ 10203, StringResourceDecoder.Decrypt("", 61205) },
				{ 10204, StringResourceDecoder.Decrypt("", 59913) },
				{ 10205, StringResourceDecoder.Decrypt("", 63395) },
				{ 10206, StringResourceDecoder.Decrypt("", 62058) },
				{ 10207, StringResourceDecoder.Decrypt("", 58006) },
				{ 10208, StringResourceDecoder.Decrypt("", 60297) },
				{ 10209, StringResourceDecoder.Decrypt("", 59956) },
				{ 10210, StringResourceDecoder.Decrypt("", 61181) },
				{ 10211, StringResourceDecoder.Decrypt("", 59021) },
				{ 10212, StringResourceDecoder.Decrypt("", 61423) },
				{ 10213, StringResourceDecoder.Decrypt("", 60182) },
				{ 10214, StringResourceDecoder.Decrypt("", 60973) },
				{ 10215, StringResourceDecoder.Decrypt("", 62001) },
				{ 10900, StringResourceDecoder.Decrypt("", 62838) },
				{ 11600, StringResourceDecoder.Decrypt("", 58640) },
				{ 11700, StringResourceDecoder.Decrypt("", 57827) },
				{ 11800, StringResourceDecoder.Decrypt("", 62235) },
				{ 11900, StringResourceDecoder.Decrypt("", 61227) },
				{ 12000, StringResourceDecoder.Decrypt("", 62200) },
				{ 12200, StringResourceDecoder.Decrypt("", 63340) },
				{ 12400, StringResourceDecoder.Decrypt("", 60759) },
				{ 13000, StringResourceDecoder.Decrypt("", 60717) },
				{ 13100, StringResourceDecoder.Decrypt("", 61721) },
				{ 13600, StringResourceDecoder.Decrypt("", 62339) },
				{ 13800, StringResourceDecoder.Decrypt("", 62645) },
				{ 13900, StringResourceDecoder.Decrypt("", 63640) },
				{ 14000, StringResourceDecoder.Decrypt("", 62190) },
				{ 14100, StringResourceDecoder.Decrypt("", 58379) },
				{ 14200, StringResourceDecoder.Decrypt("", 59655) },
				{ 14300, StringResourceDecoder.Decrypt("", 62114) },
				{ 14400, StringResourceDecoder.Decrypt("", 58470) },
				{ 14500, StringResourceDecoder.Decrypt("", 57616) },
				{ 14600, StringResourceDecoder.Decrypt("", 59482) },
				{ 14800, StringResourceDecoder.Decrypt("", 62080) },
				{ 15200, StringResourceDecoder.Decrypt("", 58171) },
				{ 15300, StringResourceDecoder.Decrypt("", 62869) },
				{ 15400, StringResourceDecoder.Decrypt("", 59251) },
				{ 15600, StringResourceDecoder.Decrypt("", 58106) },
				{ 16000, StringResourceDecoder.Decrypt("", 58430) },
				{ 16001, StringResourceDecoder.Decrypt("", 60563) },
				{ 16002, StringResourceDecoder.Decrypt("", 60730) },
				{ 16003, StringResourceDecoder.Decrypt("", 61276) },
				{ 16004, StringResourceDecoder.Decrypt("", 59294) },
				{ 16632, StringResourceDecoder.Decrypt("", 59012) },
				{ 16633, StringResourceDecoder.Decrypt("", 59670) },
				{ 16640, StringResourceDecoder.Decrypt("", 59725) },
				{ 16641, StringResourceDecoder.Decrypt("", 57428) },
				{ 16643, StringResourceDecoder.Decrypt("", 60088) },
				{ 16644, StringResourceDecoder.Decrypt("", 62315) },
				{ 16645, StringResourceDecoder.Decrypt("", 58614) },
				{ 16646, StringResourceDecoder.Decrypt("", 58124) },
				{ 16647, StringResourceDecoder.Decrypt("", 61767) },
				{ 16648, StringResourceDecoder.Decrypt("", 61160) },
				{ 16649, StringResourceDecoder.Decrypt("", 61160) },
				{ 16650, StringResourceDecoder.Decrypt("", 61160) },
				{ 16651, StringResourceDecoder.Decrypt("", 63638) },
				{ 16652, StringResourceDecoder.Decrypt("", 60847) },
				{ 16653, StringResourceDecoder.Decrypt("", 63597) },
				{ 16655, StringResourceDecoder.Decrypt("", 58124) },
				{ 16656, StringResourceDecoder.Decrypt("", 58996) },
				{ 16657, StringResourceDecoder.Decrypt("", 60835) },
				{ 16658, StringResourceDecoder.Decrypt("", 58191) },
				{ 16660, StringResourceDecoder.Decrypt("", 57700) },
				{ 16661, StringResourceDecoder.Decrypt("", 63016) },
				{ 16662, StringResourceDecoder.Decrypt("", 62532) },
				{ 16663, StringResourceDecoder.Decrypt("", 59145) },
				{ 16664, StringResourceDecoder.Decrypt("", 61168) },
				{ 16665, StringResourceDecoder.Decrypt("", 59677) },
				{ 16666, StringResourceDecoder.Decrypt("", 62787) },
				{ 16667, StringResourceDecoder.Decrypt("", 61660) },
				{ 16668, StringResourceDecoder.Decrypt("", 59782) },
				{ 16669, StringResourceDecoder.Decrypt("", 61911) },
				{ 16670, StringResourceDecoder.Decrypt("", 61262) },
				{ 16671, StringResourceDecoder.Decrypt("", 57672) },
				{ 16672, StringResourceDecoder.Decrypt("", 60145) },
				{ 16673, StringResourceDecoder.Decrypt("", 63066) },
				{ 16675, StringResourceDecoder.Decrypt("", 60906) },
				{ 16676, StringResourceDecoder.Decrypt("", 63259) },
				{ 16677, StringResourceDecoder.Decrypt("", 57773) },
				{ 16678, StringResourceDecoder.Decrypt("", 61408) },
				{ 16679, StringResourceDecoder.Decrypt("", 60654) },
				{ 16680, StringResourceDecoder.Decrypt("", 59810) },
				{ 16681, StringResourceDecoder.Decrypt("", 60164) },
				{ 16682, StringResourceDecoder.Decrypt("", 59133) },
				{ 16683, StringResourceDecoder.Decrypt("", 60239) },
				{ 16684, StringResourceDecoder.Decrypt("", 57668) },
				{ 16686, StringResourceDecoder.Decrypt("", 61851) },
				{ 16689, StringResourceDecoder.Decrypt("", 57754) },
				{ 16690, StringResourceDecoder.Decrypt("", 60520) },
				{ 16694, StringResourceDecoder.Decrypt("", 60518) },
				{ 16695, StringResourceDecoder.Decrypt("", 62299) },
				{ 16699, StringResourceDecoder.Decrypt("", 58381) },
				{ 16700, StringResourceDecoder.Decrypt("", 59280) },
				{ 16701, StringResourceDecoder.Decrypt("", 58742) },
				{ 16702, StringResourceDecoder.Decrypt("", 62452) },
				{ 16703, StringResourceDecoder.Decrypt("", 61879) },
				{ 16688, StringResourceDecoder.Decrypt("", 58637) },
				{ 16708, StringResourceDecoder.Decrypt("", 62369) },
				{ 16709, StringResourceDecoder.Decrypt("", 59651) },
				{ 16710, StringResourceDecoder.Decrypt("", 57961) },
				{ 16711, StringResourceDecoder.Decrypt("", 60408) },
				{ 16712, StringResourceDecoder.Decrypt("", 59889) },
				{ 16713, StringResourceDecoder.Decrypt("", 61642) },
				{ 16714, StringResourceDecoder.Decrypt("", 57659) },
				{ 16705, StringResourceDecoder.Decrypt("", 58163) },
				{ 16715, StringResourceDecoder.Decrypt("", 62193) },
				{ 16717, StringResourceDecoder.Decrypt("", 63542) },
				{ 16718, StringResourceDecoder.Decrypt("", 60381) },
				{ 16697, StringResourceDecoder.Decrypt("", 60260) },
				{ 16719, StringResourceDecoder.Decrypt("", 59556) },
				{ 16720, StringResourceDecoder.Decrypt("", 58432) },
				{ 16721, StringResourceDecoder.Decrypt("", 61697) }
			};
		}
	}
}
