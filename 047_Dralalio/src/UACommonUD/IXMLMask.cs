/*
 * Describes a mask as metadata plus rules grouped per page. Each rule has two parts, an anchor and
 * a pattern, each a rectangular area with a text pattern, and a PointF vector.
 */
using System;
using System.Collections.Generic;

namespace Dralalio.UACommonUD
{
	public interface IXMLMask
	{
		string		Aro { get; set; }
		string		Caption { get; set; }
		long		Debitor { get; set; }
		string		Ersteller { get; set; }
		int			FixPages { get; set; }
		int			Id { get; set; }
		int			Kanzlei { get; set; }
		long		Kreditor { get; set; }
		string		LastEditor { get; set; }
		DateTime	LastUpdate { get; set; }
		bool		Locked { get; set; }
		int			Mandant { get; set; }
		string		Name { get; set; }
		/// <summary>
		/// Erste Liste = Seiten
		/// zweite Liste = XXXRuleData der Seite
		/// </summary>
		List<List<RuleData>> Rules { get; set; }
	}

	/// <summary>
	/// Has no access modifier, so it is internal, unlike IXMLMask, whose Rules uses the RuleData
	/// type rather than this interface.
	/// </summary>
	interface IXMLRuleData
	{
		RulePartData	Anker { get; set; }
		int				FeldArt { get; set; }
		string			FeldName { get; set; }
		int				Id { get; set; }
		int				Kennung1 { get; set; }
		int				Kennung2 { get; set; }
		RulePartData	Muster { get; set; }
		System.Drawing.PointF Vector { get; set; }
	}

	interface IXMLRulePartData
	{
		System.Drawing.RectangleF Bereich { get; set; }
		string TextMuster { get; set; }
	}
}
