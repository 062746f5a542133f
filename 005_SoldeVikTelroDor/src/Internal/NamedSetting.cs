/*
 * Defines a MapPropertyBase that works with a map member's name. ReadValues puts the member's
 * current name into a dictionary, and ApplyValues takes a name back out of one. Detach records the
 * name the member had, so RestorePreviousState can pass it to zml.dyyk later. IsSupported passes
 * the stored name to zml.dyyk.
 */
using System;
using System.Collections.Generic;
using ArcGIS.Desktop.Mapping;

namespace SoldeVik.TelroDor.Internal
{
	internal sealed class NamedSetting : MapPropertyBase
	{
		public const string NameKey = "NAME";
		protected const string ValueKey = @"VALUE";
		private string name;
		private string originalName;
		
		public NamedSetting() : base(StringResourceDecoder.Decrypt("...", 62334)) { }

		public override string Caption => InstanceHolder1276.exes();
		
		/// <summary>
		/// Both names go back to CreateDefault&lt;string&gt;() before the base state is cleared.
		/// </summary>
		protected override void ClearState() { this.name = MapPropertyBase.CreateDefault<string>(); this.originalName = MapPropertyBase.CreateDefault<string>(); base.ClearState(); }
		
		public override bool CanHandle_ChangeSet(MapMember member) => true;
		
		protected override void Detach(MapMember member) => this.originalName = LayerNameReader.GetName(member);
		
		/// <summary>
		/// Uses the name saved by Detach, so if Detach has not run since ClearState, the default
		/// value is passed instead.
		/// </summary>
		protected override void RestorePreviousState(MapMember member) => zml.dyyk(member, this.originalName);
		
		public override bool CanSelect(MapMember member) => true;
		
		/// <summary>
		/// Besides answering, this passes the stored name to zml.dyyk, and it always returns true.
		/// </summary>
		protected override bool IsSupported(MapMember member) { zml.dyyk(member, this.name); return true; }
		
		public override bool CanDelete(MapMember targetOfTool) => !IsInstant;
		
		/// <summary>
		/// Returns false when the key is missing or an exception is logged. A value that is not a
		/// string sets the name to null yet still returns true.
		/// </summary>
		protected override bool ApplyValues(IReadOnlyDictionary<string, object> props) { try { if(!props.TryGetValue(StringResourceDecoder.Decrypt("...", 60334), out var value)) return false; this.name = value as string; return true; } catch(Exception ex) { SingletonHolder0384.LogError(ex, StringResourceDecoder.Decrypt("Error deserializing galleryitem properties to 0x0004", 60731)); } return false; }
		
		/// <summary>
		/// The member's name is stored both in the field and in the dictionary, under the same
		/// decoded key that ApplyValues reads.
		/// </summary>
		protected override bool ReadValues(MapMember member, Dictionary<string, object> props) { this.name = LayerNameReader.GetName(member); DictionaryWriter.ewsn(props, StringResourceDecoder.Decrypt("...", 60657), this.name); return true; }
	}
}
