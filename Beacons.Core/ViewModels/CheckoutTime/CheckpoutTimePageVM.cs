/*
 * Holds the choice between joining a line as soon as possible or at a chosen time, with two
 * localized buttons under a titled message. It carries the line, join mode, name, surname,
 * language, visitor count and service ids, so the controller can pass them on to whichever page
 * comes next.
 */
using Beacons.Core.Languages;
using Beacons.Core.Servicies;
using Beacons.Core.ViewModels._common;
using EnCore.Legacy;
using EnCore.Presentation;

namespace Beacons.Core.ViewModels.CheckoutTime
{
	public class CheckpoutTimePageVM : MultiLanguagePageVM
	{
		public MultiLanguageButton AsapButton { get; private set; }
		public MultiLanguageButton CertainTimeButton { get; private set; }

		internal ILine Line { get; private set; }
		internal LineJoinMode JoinMode { get; private set; }

		internal string Name { get; private set; }
		internal string Surname { get; private set; }
		internal string Language { get; private set; }
		internal int Visitors { get; private set; }
		internal long[] ServicesIds { get; private set; }

		public CheckpoutTimePageVM(ILine line,
			LineJoinMode joinMode,
			string name, string surname, string language, int visitors,
			long[] servicesIds)
		{
			Line = line;
			JoinMode = joinMode;
			Name = name;
			Surname = surname;
			Language = language;
			Visitors = visitors;
			ServicesIds = servicesIds;
			Title.Key = TranslationKey.CheckoutTime_Message;
			AsapButton = new MultiLanguageButton {Key = TranslationKey.CheckoutTime_Asap};
			CertainTimeButton = new MultiLanguageButton {Key = TranslationKey.CheckoutTime_CertainTime};
		}
	}
}
