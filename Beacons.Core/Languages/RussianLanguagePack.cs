/*
 * Builds the Russian text table for the app by filling a LanguagePack subclass in its constructor.
 * The constructor sets the language identity and creates an empty Strings dictionary. It then
 * assigns one Russian text per TranslationKey through the indexer, grouped by screen: login, shop
 * and line monitoring, checkpoint handling, terminals, appointments, night-club checkpoints,
 * settings and chat. Many texts carry {0} and {1} placeholders in .NET composite-format style, so
 * code that shows them must supply matching arguments in that order. The class adds no members of
 * its own, and all of its work happens during construction.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System.Net.Http;

namespace Beacons.Core.Languages
{
	/// <summary>
	/// Holds nothing beyond what LanguagePack provides, and every text below is in place as soon as
	/// the constructor returns.
	/// </summary>
	public class RussianLanguagePack : LanguagePack
	{
		/// <summary>
		/// The identity fields and a fresh Strings dictionary are set before the first indexer
		/// write. After that, each statement assigns exactly one key and none reads another, so new
		/// keys can be added anywhere in the list.
		/// </summary>
		public RussianLanguagePack()
		{
			// LanguageKey.Ru identifies this pack. LanguageName is written in Russian script
			// rather than in another language.
			this.LanguageKey = LanguageKey.Ru;
			this.LanguageName = "Русский";
			// A new dictionary per instance, so two packs never share one table. The first key
			// written after this, TranslationKey.None, maps to the bare placeholder {0};
			// formatting it with "abc" yields "abc" unchanged.
			this.Strings = new Dictionary<string, string>();

			// None
			this[TranslationKey.None] = "{0}";

			// LoginPage
			this[TranslationKey.LoginPage_WrongSID] = "Информация SID указана неверно";

			// MonitoringLoginPage
			this[TranslationKey.Monitoring_LoginPage_WrongLogin] = "Имя пользователя или пароль указан неверно";
			// From here on, the login-screen texts are plain labels with no placeholders.
			this[TranslationKey.Monitoring_LoginPage_ServerUrl] = "URL сервера";
			this[TranslationKey.Monitoring_LoginPage_LoginHint] = "Имя пользователя";
			this[TranslationKey.Monitoring_LoginPage_PasswordHint] = "Пароль";
			this[TranslationKey.Monitoring_LoginPage_LoginButton] = "Соединение";
			this[TranslationKey.Monitoring_LoginPage_Language] = "Язык";
			this[TranslationKey.Monitoring_LoginPage_UseProxy] = "Использовать прокси-сервер";
			this[TranslationKey.Monitoring_LoginPage_ProxyAddress] = "Адрес прокси-сервера";
			this[TranslationKey.Monitoring_LoginPage_ProxyPort] = "Порт прокси-сервера";
			// The proxy user name and password texts repeat the wording of the main login hints
			// above, so the two pairs read identically.
			this[TranslationKey.Monitoring_LoginPage_ProxyLogin] = "Имя пользователя";
			this[TranslationKey.Monitoring_LoginPage_ProxyPassword] = "Пароль";
			this[TranslationKey.Monitoring_LoginPage_ProxyError] = "Ошибка доступа прокси-сервера";
			// The proxy failure and the unreachable-server failure have separate keys and separate
			// texts.
			this[TranslationKey.Monitoring_LoginPage_FailedToReachTheServer] = "Сервер недоступен";

			///////////////////////////////////////////////////////////////////////////////////////
			// View
			// Shop's list
			this[TranslationKey.Monitoring_ShopListPage_Title] = "Список пунктов";
			// This is the text for a shop list with no entries. The two entries after it are
			// action labels with no arguments.
			this[TranslationKey.Monitoring_ShopListPage_Empty] = "Нет пунктов";
			this[TranslationKey.Monitoring_ShopListPage_Logout] = "Выйти";
			this[TranslationKey.Monitoring_ShopListPage_Settings] = "Настройки";

			//////////////////////////////
			//Selection Monitorings
			this[TranslationKey.Monitoring_ChooseMonitoringPage_ShopMonitoring] = "Мониторинг пункта";
			this[TranslationKey.Monitoring_ChooseMonitoringPage_BeaconMonitoring] = "Мониторинг биконов";
			this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools] = "Руководство";
			this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools_Description] = "С помощью навигатора";
			// Takes one argument, placed right after the word for server. For example, formatting
			// with "main" gives "Невозможно подключиться к серверу main".
			this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools_Error] = "Невозможно подключиться к серверу {0}";
			this[TranslationKey.Monitoring_ChooseMonitoringPage_TerminalManagement] = "Управление терминалом";
			this[TranslationKey.Monitoring_ChooseMonitoringPage_Reports] = "Отчет";

			//////////////////////////////
			// Shop's monitoring
			this[TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons] = "{0} человек";
			// SinglePerson and NobodyPerson carry no placeholder, unlike MultiPersons just above,
			// so only the many-person text shows a count. Formatting that one with 5 gives "5
			// человек".
			this[TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson] = "Один человек";
			this[TranslationKey.Monitoring_ShopMonitoringPage_NobodyPerson] = "Ни одного человека";

			//////////////////////////////
			// Line's monitoring
			this[TranslationKey.Monitoring_LineMonitoringPage_Checkpoints] = "Точки обслуживания";
			this[TranslationKey.Monitoring_LineMonitoringPage_Customers] = "Клиенты";
			// Customer and Position each take one argument. Position has a space before its colon,
			// unlike the checkpoint Position text further down.
			this[TranslationKey.Monitoring_LineMonitoringPage_Customer] = "Клиент {0}";
			this[TranslationKey.Monitoring_LineMonitoringPage_Position] = "Позиция : {0}";
			this[TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError] = "Состояние без изменений";
			this[TranslationKey.Monitoring_LineMonitoringPage_NoCheckpoints] = "Нет точек обслуживания";
			this[TranslationKey.Monitoring_LineMonitoringPage_NoCustomers] = "В очереди никого нет";
			// A yes/no confirmation question, asked before a service point is closed.
			this[TranslationKey.Monitoring_LineMonitoringPage_CloseCheckpoint] = "Вы подтверждаете закрытие точки обслуживания?";
			this[TranslationKey.Monitoring_LineMonitoringPage_NoMonitoringMode] = "Нет режима мониторинга";
			// StaffComment and Comment both put their single argument after a colon. Only the
			// label in front of it differs: internal comment versus comment.
			this[TranslationKey.Monitoring_LineMonitoringPage_StaffComment] = "Внутренний комментарий: {0}";
			this[TranslationKey.Monitoring_LineMonitoringPage_Comment] = "Комментарий: {0}";
			// The warning and error texts name no terminal and take no argument.
			this[TranslationKey.Monitoring_LineMonitoringPage_TerminalWarning] = "Обратите внимание на один из терминалов";
			this[TranslationKey.Monitoring_LineMonitoringPage_TerminalError] = "Один из терминалов требует вмешательства";

			//////////////////////////////
			// Checkpoint's monitoring
			// Idle State
			this[TranslationKey.Monitoring_CheckpointMonitoring_UnregisteredCustomer] = "Анонимный посетитель";
			// Idle-state position text; one argument after "Позиция:".
			this[TranslationKey.Monitoring_CheckpointMonitoring_Position] = "Позиция: {0}";
			this[TranslationKey.Monitoring_CheckpointMonitoring_StartService] = "Начать обслуживание";
			// The waiting text is a generic loading label ending in an ellipsis.
			this[TranslationKey.Monitoring_CheckpointMonitoring_Waiting] = "Загрузка...";

			// In-Service State
			this[TranslationKey.Monitoring_CheckpointMonitoring_FinishService] = "Завершить обслуживание";
			// Repeats the key and the exact text already written in the idle group above, so the
			// stored text is the same whichever of the two writes the indexer keeps.
			this[TranslationKey.Monitoring_CheckpointMonitoring_Position] = "Позиция: {0}";

			this[TranslationKey.Monitoring_CheckpointMonitoring_Scanning] = "Мониторинг с оповещениями";
			this[TranslationKey.Monitoring_CheckpointMonitoring_NobodyCalled] = "На данный момент никто не вызван к вашей точке обслуживания";
			this[TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP] = "Как можно скорее";
			// Two placeholders joined by a dash. For example, formatting with "10:00" and "10:30"
			// gives "10:00 - 10:30".
			this[TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeAppointment] = "{0} - {1}";
			// The single argument sits after "для" (for), inside a question that asks whether to
			// stop the monitoring already running.
			this[TranslationKey.Monitoring_CheckpointMonitoring_MonitoringAlreadyActivated] = "Мониторинг уже включен для {0}. Вы хотите остановить его?";
			// Distance takes the number of metres. DistanceUnknown, just below, has no placeholder
			// and covers the case where no distance value exists.
			this[TranslationKey.Monitoring_CheckpointMonitoring_Distance] = "{0} метров";
			this[TranslationKey.Monitoring_CheckpointMonitoring_DistanceUnknown] = "Неизвестно";
			// One argument after "Начиная с" (starting from).
			this[TranslationKey.Monitoring_CheckpointMonitoring_OfflineSince] = "Начиная с {0}";
			this[TranslationKey.Monitoring_CheckpointMonitoring_HasApproached] = "Подошел к точке обслуживания";

			//////////////////////////////
			// Check-In Customer
			this[TranslationKey.Monitoring_CheckInPage_MessageToEarly] = "{0} ранее";
			// The on-time text has no placeholder. The early and late texts around it each take
			// one argument placed before the word: formatting MessageTooLate with "X" gives "X
			// опоздания".
			this[TranslationKey.Monitoring_CheckInPage_MessageOnTime] = "Вовремя!";
			this[TranslationKey.Monitoring_CheckInPage_MessageTooLate] = "{0} опоздания";
			this[TranslationKey.Monitoring_CheckInPage_AcceptAnyway] = "Принять";
			this[TranslationKey.Monitoring_CheckInPage_FinishService] = "Закончить обслуживание позиции?";
			this[TranslationKey.Monitoring_CheckInPage_Close] = "Закрыть";

			// LastSignal and Battery each take one argument at the end of the sentence.
			this[TranslationKey.Monitoring_BeaconList_LastSignal] = "Последний сигнал получен {0}";
			this[TranslationKey.Monitoring_BeaconList_Battery] = "Батарея заменена {0}";
			// Two arguments separated by a slash. Formatting with 1 and 2 gives "Id : 1/2".
			this[TranslationKey.Monitoring_BeaconList_Id] = "Id : {0}/{1}";
			this[TranslationKey.Monitoring_BeaconInfo_Empty] = "Бикон был утерян";

			//////////////////////////////
			// DIALOG
			this[TranslationKey.Monitoring_Dialog_HurryUp] = "Новый вызов на вашу точку обслуживания!";
			// Answer buttons for the hurry-up dialog: one accepts the call, the other declines
			// availability.
			this[TranslationKey.Monitoring_Dialog_ImComing] = "Я принимаю";
			this[TranslationKey.Monitoring_Dialog_ImUnavailable] = "Я недоступен";

			//////////////////////////////
			// NOTIFICATION
			this[TranslationKey.Monitoring_Notification_StartErrorToast] = "Невозможно запустить обслуживание";
			// There is one monitoring notice per scope, in order: checkpoint, line, then shop.
			this[TranslationKey.Monitoring_Notification_Monitoring_Checkpoint] = "Включен мониторинг вашей точки обслуживания";
			this[TranslationKey.Monitoring_Notification_Monitoring_Line] = "Включен мониторинг вашей очереди";
			this[TranslationKey.Monitoring_Notification_Monitoring_Shop] = "Включен мониторинг вашего пункта";
			this[TranslationKey.Monitoring_Notification_HurryUp_Title] = "";
			// Same wording as the Monitoring_Dialog_HurryUp text. The three hurry-up texts follow
			// the same checkpoint, line, shop order as the monitoring notices above.
			this[TranslationKey.Monitoring_Notification_HurryUp_Text_Checkpoint] = "Новый вызов на вашу точку обслуживания!";
			this[TranslationKey.Monitoring_Notification_HurryUp_Text_Line] = "Новый вызов на вашу очередь!";
			this[TranslationKey.Monitoring_Notification_HurryUp_Text_Shop] = "Новый вызов на ваш пункт!";

			//////////////////////////////
			// VIEW LOADING DATA
			this[TranslationKey.Monitoring_DataLoading_LoadDataError] = "Извините, не удается загрузить данные. Повторите попытку позже.";
			// The load, network and unknown error texts each end by asking the user to try again,
			// and none takes an argument.
			this[TranslationKey.Monitoring_DataLoading_NoNetworkConnectionError] = "Извините, не удается подключиться. Повторите попытку позже.";
			this[TranslationKey.Monitoring_DataLoading_UnknownError] = "Произошла неизвестная ошибка. Пожалуйста, попробуйте еще раз.";
			// Generic error-dialog buttons: retry, cancel and OK.
			this[TranslationKey.Monitoring_Error_Retry] = "Попробовать снова";
			this[TranslationKey.Monitoring_Error_Cansel] = "Отменить";
			this[TranslationKey.Monitoring_Error_Ok] = "Oк";
			
			////////////////////////////////////
			// POSITION STATES
			this[TranslationKey.Monitoring_PositionState_InLine] = "В очереди";
			// Each queue state has one label. The ExtraTime variants add "после переноса" (after
			// postponement) to the base wording.
			this[TranslationKey.Monitoring_PositionState_InLineExtraTime] = "В очереди после переноса";
			this[TranslationKey.Monitoring_PositionState_CalledToCheckPoint] = "Вызван";
			this[TranslationKey.Monitoring_PositionState_CalledToCheckPointAfterExtraTime] = "Вызван после переноса";
			this[TranslationKey.Monitoring_PositionState_MovingToCheckPoint] = "Направляется к точке обслуживания";
			this[TranslationKey.Monitoring_PositionState_NearCheckPoint] = "На месте";
			this[TranslationKey.Monitoring_PositionState_ServiceStarted] = "Обслуживание";
			// ManualFinished and AutoFinished share the same Russian text, so the text alone does
			// not tell the two apart.
			this[TranslationKey.Monitoring_PositionState_ManualFinished] = "Обслуживание завершено";
			this[TranslationKey.Monitoring_PositionState_AutoFinished] = "Обслуживание завершено";
			this[TranslationKey.Monitoring_PositionState_Leaved] = "Покинул";
			this[TranslationKey.Monitoring_PositionState_Removed] = "Удалён";
			// At and Since are single prepositions, "в" and "с", with no placeholder. Any time
			// they refer to has to be placed beside them.
			this[TranslationKey.Monitoring_PositionState_At] = "в";
			this[TranslationKey.Monitoring_PositionState_Since] = "с";

			////////////////////////////////////
			// CHECKPOINT STATUS
			this[TranslationKey.Monitoring_CheckpointStatus_Paused] = "Приостановлен {0}";
			// Each status takes one argument. Paused, Starting, Started and Finishing put it
			// straight after the word or after "с" (since), while Finished puts it after "в" (at).
			this[TranslationKey.Monitoring_CheckpointStatus_Starting] = "Запускается с {0}";
			this[TranslationKey.Monitoring_CheckpointStatus_Started] = "Открыт {0}";
			this[TranslationKey.Monitoring_CheckpointStatus_Finishing] = "Закрывается с {0}";
			this[TranslationKey.Monitoring_CheckpointStatus_Finished] = "Закрыт в {0}";

			////////////////////////////////////
			// CHECKS PAGE
			this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Title] = "Активируйте соединение Bluetooth, пожалуйста";
			// The Bluetooth block page has a title, an explanation and two buttons. None of these
			// texts take arguments.
			this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Message] = "Он определяет доступные очереди, а также ваше прибытие в пункт обслуживания.";
			this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_TurnOn] = "Активировать";
			this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Cancel] = "Отменить";

			this[TranslationKey.Monitoring_BlockPage_Connection_Title] = "Проверьте подключение к данным, пожалуйста";
			// Names the server by its Russian product name, which also appears in the new-visitor
			// error and the server-not-responding text below.
			this[TranslationKey.Monitoring_BlockPage_Connection_Message] = "Сервер ВнеОчереди недоступен!";

			////////////////////////////////////
			// Beacon error page
			this[TranslationKey.Monitoring_BeaconErrorPage_Title] = "Ошибка";
			// The beacon error page has its own retry and cancel texts, separate from the generic
			// error buttons above.
			this[TranslationKey.Monitoring_BeaconErrorPage_Message] = "Извините, мы не можем запустить обслуживание бикона. Пожалуйста, повторите попытку позже.";
			this[TranslationKey.Monitoring_BeaconErrorPage_TryAgain] = "Попробовать снова";
			this[TranslationKey.Monitoring_BeaconErrorPage_Cancel] = "Отмена";

			// Logout confirmation: a question followed by yes and no answers.
			this[TranslationKey.Monitoring_LogoutConfirmation_Message] = "Вы действительно хотите отключиться?";
			this[TranslationKey.Monitoring_LogoutConfirmation_Yes] = "Да";
			this[TranslationKey.Monitoring_LogoutConfirmation_No] = "Нет";

			////////////////////////////////////
			// MULTI-VISITOR CHECKPOINT PAGE
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Title] = "Контроль {0}";
			// Takes one argument after "в", then ends with a comma and "с", so the text is not a
			// complete phrase on its own.
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_CheckpointStatus] = "Запущен в {0}, с";
			// Occupied, waiting and free places, plus a total, label the place counters of the
			// multi-visitor page.
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_OccupiedPlaces] = "Занятые места";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Waiting] = "Ожидаемые места";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_FreePlaces] = "Свободные места";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_TotalSum] = "Всего";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor] = "Добавить";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_EndService] = "Следующая группа";
			// One argument after the word for code. Formatting with "A12" gives "Код A12".
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_VisitorCode] = "Код {0}";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NobodyComing] = "В вашей точке обслуживания никого нет";
			// The next-group question has its own yes and no button texts.
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion] = "Начать приём следующей группы?";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_YesButtonText] = "Да";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_NoButtonText] = "Нет";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Visitors] = "Посетители";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_LastAddedVisitor] = "Последний добавленный посетитель";
			// Two arguments joined by " - ", in the same style as the appointment waiting-mode
			// text.
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_ReservedTimeSlot] = "Временной интервал : {0} - {1}";
			this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_SuccessfullRequest] = "Бронированеие добавлено";

			////////////////////////////////////
			// VISITOR INFO PAGE
			this[TranslationKey.Monitoring_VisitorInfo_Reserved] = "Забронировать в {0} для";
			// Reserved takes one argument after "в" and ends with "для" (for). ReservationMode
			// ends with "с" (with). Neither is a complete phrase.
			this[TranslationKey.Monitoring_VisitorInfo_ReservationMode] = "Бронирование с";
			// The four reservation channels: smartphone, SMS, paper ticket and NFC card.
			this[TranslationKey.Monitoring_VisitorInfo_Smartphone] = "Смартфон";
			this[TranslationKey.Monitoring_VisitorInfo_SMS] = "СМС-сообщение";
			this[TranslationKey.Monitoring_VisitorInfo_PaperTicket] = "Бумажный билет";
			this[TranslationKey.Monitoring_VisitorInfo_NFC] = "NFC-карта";
			this[TranslationKey.Monitoring_VisitorInfo_TimeSlot] = "Временной интервал";
			this[TranslationKey.Monitoring_VisitorInfo_InServiceSince] = "Обслуживается с";
			this[TranslationKey.Monitoring_VisitorInfo_Presented] = "Представлен как";
			// Action labels on the visitor info page; the remove text is reused word for word by
			// the position-screen remove button further down.
			this[TranslationKey.Monitoring_VisitorInfo_Postpone] = "Перенести";
			this[TranslationKey.Monitoring_VisitorInfo_RemoveFromLine] = "Удалить из очереди";
			
			////////////////////////////////////
			// NEW VISITOR DIALOG
			this[TranslationKey.Monitoring_NewVisitor_Title] = "Новый посетитель";
			this[TranslationKey.Monitoring_NewVisitor_Code] = "Код";
			// One argument after "Код не найден" (code not found), followed by a mention of the
			// server request.
			this[TranslationKey.Monitoring_NewVisitor_ErrorCode] = "Код не найден {0}, запрос на сервер ВнеОчереди";
			this[TranslationKey.Monitoring_NewVisitor_AlreadyInService] = "Обслуживается!";

			////////////////////////////////////
			// TERMINALS MANAGEMENT PAGE
			this[TranslationKey.Monitoring_TerminalsManagement_Title] = "Управление терминалами";
			// Empty covers a terminal list with no entries; CloseTerminal is a confirmation
			// question.
			this[TranslationKey.Monitoring_TerminalsManagement_Empty] = "Ни один терминал не найден";
			this[TranslationKey.Monitoring_TerminalsManagement_CloseTerminal] = "Вы подтверждаете закрытие терминала?";
			this[TranslationKey.Monitoring_Terminal_Paper] = "Бумажный билет";
			// Zero texts take no arguments. Single and Multi texts take an amount and a total,
			// e.g. formatting MultiTicketsAmount with 3 and 50 gives "3 билетов из 50".
			this[TranslationKey.Monitoring_Terminal_ZeroTicketsAmount] = "Нет билетов";
			this[TranslationKey.Monitoring_Terminal_SingleTicketsAmount] = "{0} билет из {1}";
			this[TranslationKey.Monitoring_Terminal_MultiTicketsAmount] = "{0} билетов из {1}";
			this[TranslationKey.Monitoring_Terminal_NfcCards] = "Карты NFC";
			this[TranslationKey.Monitoring_Terminal_ZeroCardsAmount] = "Нет карт";
			this[TranslationKey.Monitoring_Terminal_SingleCardsAmount] = "{0} карта из {1}";
			// The card Single and Multi texts are identical, and so are the two coin texts below.
			// Passing either key gives the same wording.
			this[TranslationKey.Monitoring_Terminal_MultiCardsAmount] = "{0} карта из {1}";
			this[TranslationKey.Monitoring_Terminal_CoinReceiver] = "Наличный расчёт";
			this[TranslationKey.Monitoring_Terminal_ZeroCoinsAmount] = "Нет монет";
			this[TranslationKey.Monitoring_Terminal_SingleCoinsAmount] = "{0} монет из {1}";
			this[TranslationKey.Monitoring_Terminal_MultiCoinsAmount] = "{0} монет из {1}";
			// Fill-level labels run from empty through running out and OK to full.
			this[TranslationKey.Monitoring_Terminal_Empty] = "Пуст";
			this[TranslationKey.Monitoring_Terminal_RunningOut] = "Почти пуст";
			this[TranslationKey.Monitoring_Terminal_Ok] = "Нет оповещения";
			this[TranslationKey.Monitoring_Terminal_Full] = "Полный";
			// The three quantity actions: mark as full, mark as empty, or enter a specific amount.
			this[TranslationKey.Monitoring_Terminal_SetAsFull] = "Обозначить полным";
			this[TranslationKey.Monitoring_Terminal_SetAsEmpty] = "Обозначить пустым";
			this[TranslationKey.Monitoring_Terminal_SetAnotherValue] = "Определить количество";
			// Dialog titles for entering an amount of cards, coins or paper tickets. AmountValue
			// below is a separate field label.
			this[TranslationKey.Monitoring_Terminal_AmountNfcCardsTitle] = "Количество карт NFC";
			this[TranslationKey.Monitoring_Terminal_AmountCoinsTitle] = "Количество монет";
			this[TranslationKey.Monitoring_Terminal_AmountPaperTicketTitle] = "Количество бумажных билетов";
			this[TranslationKey.Monitoring_Terminal_AmountValue] = "Стоимость";
			this[TranslationKey.Monitoring_Terminal_IsOperating] = "Работает";

			////////////////////////////////////
			// SIMPLE MULTI-VISITOR CHECKPOINT PAGE
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_StartedAt] = "Обслуживание новой группы начата с";
			// A single word, "С" (since), with no placeholder; the elapsed time must be shown next
			// to it.
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_RunningFor] = "С";
			// A prompt shown when the group is empty, asking the user to scan a barcode or enter a
			// reservation code.
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Nobody] = "Сканировать представленный штрих-код или добавить посетителя с кодом бронирования";
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Group] = "Группа";
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_ReservationCode] = "Код бронирования";
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Decline] = "Отклонить";
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Error] = "Ошибка";
			this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_AlreadyScanned] = "Уже обслуживается";

			////////////////////////////////////
			// CHECKPOINT MONITORING SELECTION
			this[TranslationKey.Monitoring_ChooseCheckpointMonitoring_TimeSlot] = "Мониторинг временного интервала";
			// The two choices for what checkpoint monitoring follows: a time slot, or the last
			// visitor.
			this[TranslationKey.Monitoring_ChooseCheckpointMonitoring_LastVisitor] = "Мониторинг последнего посетителя";

			// The single argument sits before "мин.", so it is a count of minutes without a data
			// connection.
			this[TranslationKey.Monitoring_ConnectionLostNotification] = "Нет соединения данных с {0} мин.";
			this[TranslationKey.Monitoring_ServerIsNotResponding] = "Не удается связаться с сервером ВнеОчереди. Проверьте подключение к данным."; ;
			// Takes no argument and warns that the code was not issued today.
			this[TranslationKey.Monitoring_CodeNotAuthentic] =  "Этот код не был назначен сегодня. Вполне вероятно, что эта бронирование не является подлинным";
			// Two arguments. The first follows "Бронирование" (reservation) and the second follows
			// "в" (at). The text ends with a trailing space.
			this[TranslationKey.Monitoring_CodeAlreadyControlled] = "Бронирование {0} уже проверено сегодня в {1} ";

			this[TranslationKey.Monitoring_Reports_Appoinments] = "Бронирования"; 

			////////////////////////////////////
			// MONITORING APPOINMENTS
			this[TranslationKey.Monitoring_Appoinments_Line] = "Очередь";
			// Column and field labels for the appointment list. None take arguments.
			this[TranslationKey.Monitoring_Appoinments_Date] = "Дата";
			this[TranslationKey.Monitoring_Appoinments_Name] = "Имя";
			this[TranslationKey.Monitoring_Appoinments_Email] = "Электронная почта";
			this[TranslationKey.Monitoring_Appoinments_Phone] = "Телефон";
			this[TranslationKey.Monitoring_Appoinments_Comment] = "Комментарий";
			this[TranslationKey.Monitoring_Appoinments_Service] = "Услуга";
			this[TranslationKey.Monitoring_Appoinments_Services] = "Услуги";
			this[TranslationKey.Monitoring_Appoinments_TimeRange] = "Временной интервал";
			this[TranslationKey.Monitoring_Appoinments_PrivateComment] = "Внутренний комментарий";
			this[TranslationKey.Monitoring_Appoinments_AddAppointment] = "Добавить бронирование";
			this[TranslationKey.Monitoring_Appoinments_EditAppointment] = "Изменить";
			this[TranslationKey.Monitoring_Appoinments_RemoveAppointment] = "Удалить";
			// The remove-appointment confirmation has its own yes and no texts, separate from the
			// other yes/no pairs in this pack.
			this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_Confirmation] = "Удалить бронирование?";
			this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_Yes] = "Да";
			this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_No] = "Нет";
			// Field labels and buttons on the appointment date and time screen. Update reuses the
			// word used for EditAppointment.
			this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Comments] = "Комментарий";
			this[TranslationKey.Monitoring_SelectAppoinmentDateTime_InternalComments] = "Внутренний комментарий";
			this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Time] = "Временной интервал";
			this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Next] = "Следующий";
			this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Update] = "Изменить";

			// Customer search by phone, with an option to create a new customer.
			this[TranslationKey.Monitoring_SelectAppoinmentCustomer_PhoneNumber] = "Телефон";
			this[TranslationKey.Monitoring_SelectAppoinmentCustomer_NewCustomer] = "Новый клиент";
			this[TranslationKey.Monitoring_SelectAppoinmentCustomer_Create] = "Создать";

			this[TranslationKey.Monitoring_NewCustomer_LastName] = "Фамилия";
			// Gender is labelled as a form of address, with Mr and Mrs equivalents and a
			// not-selected option.
			this[TranslationKey.Monitoring_NewCustomer_Gender] = "Обращение";
			this[TranslationKey.Monitoring_NewCustomer_NotSelected] = "Не выбрано";
			this[TranslationKey.Monitoring_NewCustomer_Male] = "Господин";
			this[TranslationKey.Monitoring_NewCustomer_Female] = "Госпожа";
			this[TranslationKey.Monitoring_IncorrectCodeFromScanner] = "Отсканированный код неверен. Введите его вручную, пожалуйста";

			// One argument before the comma, followed by the words for paper roll warning.
			this[TranslationKey.Monitoring_Terminal_PaperRollAlert] = "{0}, предупреждение о рулоне бумаги";
			// One argument for the number of tickets left on the roll, then a question. ChangeYes
			// and ChangeLater below answer it.
			this[TranslationKey.Monitoring_Terminal_PaperRollAlert_Change] = "В рулоне осталось {0} билетов. Можете ли вы заменить рулон и задекларировать?";
			this[TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeYes] = "Да";
			this[TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeLater] = "Позже";

			// Labels for the checkpoint management form: host name, start and end time, and an
			// apply button.
			this[TranslationKey.Monitoring_CheckpointManagement_HostName] = "Имя администратора";
			this[TranslationKey.Monitoring_CheckpointManagement_StartTime] = "Время запуска";
			this[TranslationKey.Monitoring_CheckpointManagement_EndTime] = "Время закрытия";
			this[TranslationKey.Monitoring_CheckpointManagement_Apply] = "Применить";

			this[TranslationKey.LineIsFullyBooked] = "Очередь заполнена";
			// Each night-club history text ends in "с {0}" (since), so every one of them takes
			// exactly one argument.
			this[TranslationKey.NightClubCheckpoint_JoinWith] = "В очереди с {0}";
			this[TranslationKey.NightClubCheckpoint_CalledWith] = "Вызван с {0}";
			this[TranslationKey.NightClubCheckpoint_ArrivedWith] = "Прибыл с {0}";
			this[TranslationKey.NightClubCheckpoint_PutOnHoldWith] = "Ожидает с {0}";
			this[TranslationKey.NightClubCheckpoint_EnteredWith] = "Пропущен с {0}";
			this[TranslationKey.NightClubCheckpoint_RemovedWith] = "Удалён с {0}";
			// One argument after the abbreviation "Тел."
			this[TranslationKey.NightClubCheckpoint_Tel] = "Тел. {0}";
			this[TranslationKey.NightClubCheckpoint_RequestToApproach] = "Попросить подойти";
			this[TranslationKey.NightClubCheckpoint_PutOnHold] = "В ожидании";
			this[TranslationKey.NightClubCheckpoint_Enter] = "Пропустить";
			this[TranslationKey.NightClubCheckpoint_Remove] = "Отклонить";
			this[TranslationKey.NightClubCheckpoint_History] = "История";
			this[TranslationKey.NightClubCheckpoint_Return] = "Обратно";
			this[TranslationKey.NightClubCheckpoint_DeleteVisitor] = "Вы подтверждаете удаление этого посетителя?";
			// One argument before "мин". Formatting with 7 gives "7 мин".
			this[TranslationKey.NightClubCheckpoint_Min] = "{0} мин";
			this[TranslationKey.NightClubCheckpoint_Search] = "Поиск";
			this[TranslationKey.NightClubCheckpoint_AddVisitor_Telephone] = "Новый посетитель, телефон";
			this[TranslationKey.NightClubCheckpoint_Visitor] = "Посетитель";
			this[TranslationKey.NightClubCheckpoint_SearchByReservationCode] = "Искать по коду резервации";
			// The argument comes first, followed by a comma and the word for monitoring.
			this[TranslationKey.NightClubCheckpoint_MonitoringOf] = "{0}, контроль";
			this[TranslationKey.NightClubCheckpoint_AddVisitorBasic] = "Добавить посетителя, основная информация";
			this[TranslationKey.NightClubCheckpoint_JoiningInProgress] = "Добавление в текущую очередь ...";
			this[TranslationKey.NightClubCheckpoint_CallByPhone] = "Позвонить на номер";
			
			// Hours first, then minutes. Formatting with 1 and 25 gives "1 ч 25 мин".
			this[TranslationKey.NightClubCheckpoint_HoursMinutes] = "{0} ч {1} мин";
		
			// Same order as HoursMinutes, but with full words. Formatting with 2 and 15 gives
			// "Время ожидания: 2 часов 15 мин".
			this[TranslationKey.NightClubCheckpoint_WaitingTime_HourMin] = "Время ожидания: {0} часов {1} мин";
			// A minutes-only variant of the waiting-time text, with one argument.
			this[TranslationKey.NightClubCheckpoint_WaitingTime_Min] = "Время ожидания: {0} мин";

			// Reservation mode and language each take one argument after a colon.
			this[TranslationKey.PositionInfo_ReservationMode] = "Способ бронирования: {0}";
			this[TranslationKey.PositionInfo_Language] = "Язык: {0}";

			// Title, description and skip button for the comment screen.
			this[TranslationKey.Comment_Title] = "Комментарии";
			this[TranslationKey.Comment_Description] = "Детали вашей встречи";
			this[TranslationKey.Comment_Ignore] = "Пропустить";

			// The label ends with a colon and precedes the duration choices below.
			this[TranslationKey.SelectAvailabilityDuration_MyAvailability] = "Моя доступность:";
			this[TranslationKey.SelectAvailabilityDuration_Immediately] = "Немедленно";
			// The one- and three-minute choices include "через" (in). The five- to
			// twenty-five-minute choices below are bare numbers with "мин". In every case the
			// number is part of the text, not a placeholder.
			this[TranslationKey.SelectAvailabilityDuration_InOneMinute] = "через 1 минуту";
			this[TranslationKey.SelectAvailabilityDuration_InThreeMinutes] = "через 3 минуты";
			this[TranslationKey.SelectAvailabilityDuration_InFiveMinutes] = "5 мин";
			this[TranslationKey.SelectAvailabilityDuration_InTenMinutes] = "10 мин";
			this[TranslationKey.SelectAvailabilityDuration_InFifteenMinutes] = "15 мин";
			this[TranslationKey.SelectAvailabilityDuration_InTwentyMinutes] = "20 мин";
			this[TranslationKey.SelectAvailabilityDuration_InTwentyFiveMinutes] = "25 мин";
			// Ends with "в течение" (during). The OneMinute and ThreeMinutes texts below use the
			// matching grammatical case.
			this[TranslationKey.SelectAvailabilityDuration_ImUnavailable] = "Я недоступен в течение";
			this[TranslationKey.SelectAvailabilityDuration_OneMinute] = "1 минуты";
			this[TranslationKey.SelectAvailabilityDuration_ThreeMinutes] = "3 минут";

			this[TranslationKey.LineIsNotAvailable] = "В данный момент очередь недоступна. Пожалуйста, повторите попытку позже.";
			// A separate key from LineIsNotAvailable above, with shorter wording and no retry
			// request.
			this[TranslationKey.LineIsClosedOrOvercharged] = "Линия закрыта или перегружена";

			this[TranslationKey.Settings_Title] = "Настройки";
			this[TranslationKey.Settings_ByDefault] = "По умолчанию";
			// The sound settings list one entry per event: the monitoring alert, on-time, late and
			// early arrival, and error.
			this[TranslationKey.Settings_MonitoringAlert] = "Мониторинг с оповещениями";
			this[TranslationKey.Settings_InTimePosition] = "Пришел вовремя";
			this[TranslationKey.Settings_LatePosition] = "Пришел поздно";
			this[TranslationKey.Settings_InAdvancePosition] = "Пришел заранее";
			this[TranslationKey.Settings_ErrorPosition] = "Ошибка";
			// Restores every sound setting to its default value.
			this[TranslationKey.Settings_ResetToDefaultSounds] = "Восстановить звуки по умолчанию";

			this[TranslationKey.PositionAction_InidicateMyAvailability] = "Указать мою доступность";
			this[TranslationKey.PositionAction_OpenChat] = "Открыть чат";

			// One argument after "Чат с" (chat with).
			this[TranslationKey.Chat_Title] = "Чат с {0}";
			this[TranslationKey.Chat_NoMessages] = "Нет сообщений";
			// The label used for the local user's own chat messages.
			this[TranslationKey.Chat_You] = "Вы";

			// The SMS and Email choices stay in Latin script, while the other two join modes are
			// translated.
			this[TranslationKey.JoinModeChoice_SMS] = "SMS";
			this[TranslationKey.JoinModeChoice_Screen] = "Вызов на экране";
			this[TranslationKey.JoinModeChoice_Email] = "Email";
			this[TranslationKey.JoinModeChoice_Appointment] = "Бронирование";

			this[TranslationKey.SelectCheckpoint_SelectServicePoint] = "Выберите точку обслуживания";

			// The message asks for arrival time, offering as soon as possible or a specific time.
			this[TranslationKey.CheckoutTime_Message] = "Время прихода";
			this[TranslationKey.CheckoutTime_Asap] = "Как можно быстрее";
			this[TranslationKey.CheckoutTime_CertainTime] = "В определенное время";

			this[TranslationKey.AvailableTime_Message] = "Доступное время";
			// Shown when the list of available times is empty.
			this[TranslationKey.AvailableTime_EmptyMessage] = "Простите, нет свободных временных интервалов";

			// One argument before ", настройки" (settings).
			this[TranslationKey.CheckpointMonitoringSettings_Title] = "Мониторинг {0}, настройки";
			this[TranslationKey.CheckpointMonitoringSettings_PlaySoundOnEachScan] = "Воспроизводить звук при каждом сканировании";
			this[TranslationKey.CheckpointMonitoringSettings_VibrateWhenNextGroup] = "Вибрировать, когда должна начинаться следующая группа";
			// The label says the value is measured in seconds.
			this[TranslationKey.CheckpointMonitoringSettings_DisplayDelay] = "Длительность показа информации о позиции (в секундах)";
			this[TranslationKey.CheckpointMonitoringSettings_ReadCodeWithCamera] = "Считывать QR код камерой смартфона";
			// ParticipantsNumber and LastSyncDate each take one argument after a colon.
			this[TranslationKey.CheckpointMonitoringSettings_ParticipantsNumber] = "Количество посетителей в памяти: {0}";
			this[TranslationKey.CheckpointMonitoringSettings_LastSyncDate] = "Последняя синхронизация: {0}";

			// Checkpoint and night-club screens each have their own new-visitor title.
			this[TranslationKey.Checkpoint_NewVisitor_Title] = "Новый посетитель";
			this[TranslationKey.NightClub_NewVisitor_Title] = "Добавить посетителя";
			this[TranslationKey.JoinModeChoice_Title] = "Способ записи";
			this[TranslationKey.JoinModeChoice_NightClubTitle] = "Как вызвать посетителя";
			this[TranslationKey.Monitoring_BottomsButtons_SelectCustomer] = "Выбрать клиента";
			this[TranslationKey.Monitoring_BottomsButtons_Update] = "Обновить";
			// These two button texts repeat the finish-service and remove-from-line wording used
			// elsewhere in this pack.
			this[TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_FinishButton] = "Завершить обслуживание";
			this[TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_RemoveButton] = "Удалить из очереди";
			this[TranslationKey.Monitoring_CheckpointMonitoring_HoldReservation] = "Отложить бронирование";
			// The QR and reservation error texts from here to Qr_Code_Not_Of_This_Type take one
			// argument each, except AppointmentTimeSlotInPast and PositionWasServiced, which take
			// two.
			this[TranslationKey.Monitoring_ComplexReservationCode_InvalidQrCodeFormat] = "QR код бронирования {0} имеет неизвестный формат";
			// The first argument is the reservation time and the second sits in parentheses after
			// "уже прошло" (already passed).
			this[TranslationKey.Monitoring_ErrorHelper_AppointmentTimeSlotInPast] = "Время бронирования {0} уже прошло ({1})";
			this[TranslationKey.Monitoring_ErrorHelper_TimeSlotIsNotFree] = "Время бронирования {0} уже занято";
			this[TranslationKey.Monitoring_ErrorHelper_PositionIsAlreadyInQueue] = "Посетитель уже в очереди";
			// Standard and night-club screens have separate code field titles: visitor code and
			// reservation code.
			this[TranslationKey.Monitoring_NewVisitor_CodeTitle] = "Код посетителя";
			this[TranslationKey.Monitoring_NewVisitor_CodeTitle_NightClub] = "Код бронирования";
			this[TranslationKey.Monitoring_NewVisitor_InvalidQr] = "QR код бронирования {0} недействителен";
			this[TranslationKey.Monitoring_PositionWasServiced] = "Бронирование {0} обслуживается с {1}";
			this[TranslationKey.Monitoring_Qr_Code_Not_Of_This_Type] = "QR код бронирования {0} не этого типа";
			this[TranslationKey.NightClubCheckpoint_DialIn] = "Впустить";
			this[TranslationKey.NightClubCheckpoint_RemoveCustomerFromLine] = "Удалить посетителя из очереди";
			// Both availability texts end with a colon, so a duration follows them on screen.
			this[TranslationKey.SelectAvailabilityDuration_YouAreUnavailbleForThe] = "Вы недоступны в течение:";
			this[TranslationKey.SelectAvailabilityDuration_YouHaveTimeUntilYourTurn] = "У вас есть время до вашей очереди:";
			// The three perimeter labels cover shop, line and checkpoint, in the same order as the
			// called-client texts that follow.
			this[TranslationKey.PerimeterOfShop] = "Наблюдение за магазином";
			this[TranslationKey.PerimeterOfLine] = "Наблюдение за очередью";
			this[TranslationKey.PerimeterOfCheckpoint] = "Наблюдение за точкой обслуживания";
			this[TranslationKey.ShopClientCalled] = "Посетитель магазина вызван";
			this[TranslationKey.LineClientCalled] = "Посетитель очереди вызван";
			this[TranslationKey.CheckpointClientCalled] = "Посетитель вызван к точке обслуживания";
			// Message for the case where nothing has been selected for monitoring.
			this[TranslationKey.SavingMonitoringQueueController_RecordIsNull] = "Ничего не выбрано для наблюдения";
		}
	}
}
