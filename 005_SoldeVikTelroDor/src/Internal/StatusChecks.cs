/*
 * Reads a LicenseManager's flags and day counts to decide whether a license is inside a 5-day or
 * 30-day window, and which DialogChoice to return. GetStatus tests the cases in a fixed order, so
 * the first branch whose flags match decides the result.
 */
using System;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class StatusChecks
	{
		internal const int RangeDayLimit = 30;

		internal const int WeekDayLimit = 30;

		internal const int DiffDayLimit = 5;

		public static bool CheckFiveDayWindow(LicenseManager license)
		{
			if (license != null)
			{
				bool checkDiff = license.atjl;
				if (checkDiff)
				{
					int nb = license.atko;
					// Counts from 0 through 5 inclusive pass, and negative counts fail.
					if (nb <= 5 && nb >= 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		public static bool CheckThirtyDayWindow(LicenseManager license)
		{
			if (license != null)
			{
				bool byRange = license.atjm;
				if (byRange)
				{
					DateTime? dt1 = license.atkr;
					if (dt1 != null)
					{
						int nb = license.atkn;
						if (nb <= 30 && nb >= 0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public static bool CheckAlternateWindow(LicenseManager license)
		{
			if (license != null)
			{
				bool byWeek = license.atjn;
				if (byWeek)
				{
					// Uses the same date and count as the thirty-day check and differs only in
					// needing atjn.
					DateTime? dt1 = license.atkr;
					if (dt1 != null)
					{
						int nb = license.atkn;
						if (nb <= 30 && nb >= 0)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		public static DialogChoice GetStatus(LicenseManager license)
		{
			// A null license and a null atjq both end here with atph.
			DataConnection errors = license?.atjq;
			if (errors == null)
			{
				return DialogChoice.atph;
			}
			bool isLoaded = license.mnf;
			// When mnf is set, atpp is returned before any window is looked at.
			if (isLoaded)
			{
				return DialogChoice.atpp;
			}
			int nb = license.atko;
			bool checkDiff = license.atjl;
			if (checkDiff)
			{
				bool nmin = license.atkp;
				if (nmin)
				{
					// For example, a count of 0 gives atpj and a count of 3 gives atpi.
					if (nb <= 0)
					{
						return DialogChoice.atpj;
					}
					return DialogChoice.atpi;
				}
			}
			int nbRange = license.atkn;
			bool byRange = license.atjm;
			if (byRange)
			{
				bool nmax = license.atkq;
				if (nmax)
				{
					if (nbRange <= 0)
					{
						return DialogChoice.atpl;
					}
					return DialogChoice.atpk;
				}
			}
			bool byWeek = license.atjn;
			if (byWeek)
			{
				bool nmax = license.atks;
				if (nmax)
				{
					// This branch also tests atkn, the count the range branch uses.
					if (nbRange <= 0)
					{
						return DialogChoice.atpn;
					}
					return DialogChoice.atpm;
				}
			}
			// No window branch matched, so any positive atko still gives atpp and anything else
			// gives atph.
			if (nb > 0)
			{
				return DialogChoice.atpp;
			}
			return DialogChoice.atph;
		}
	}
}
