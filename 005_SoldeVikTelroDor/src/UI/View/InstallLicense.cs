/*
 * Delegate that receives a single Action argument and returns nothing.
 */
using System;

namespace SoldeVik.TelroDor.UI.View
{
	public delegate void InstallLicense(Action action);
}
