/*
 * Builds the French text table for the app. The constructor sets the pack's language key and
 * display name, and gives Strings a new, empty dictionary. It then assigns one French string per
 * TranslationKey through the indexer inherited from LanguagePack. Entries are grouped by key
 * prefix, roughly one group per screen or feature. Some texts hold composite-format placeholders
 * such as {0} and {1}, and the caller supplies those values. No lazy loading or later mutation
 * happens here: the whole table is filled in one pass each time an instance is constructed.
 */
using System.Collections.Generic;

namespace Beacons.Core.Languages
{
    /// <summary>
    /// A LanguagePack subclass that adds no members of its own. All of its behaviour comes from the
    /// base class, and all of its content is written by the constructor below.
    /// </summary>
    public class FrenchLanguagePack : LanguagePack
    {
        /// <summary>
        /// Runs every assignment in source order on each construction. Building a second instance
        /// repeats the full fill rather than sharing a table. The order of the first three
        /// statements matters: Strings is created before any indexer assignment below runs.
        /// </summary>
        public FrenchLanguagePack()
        {
            // The `this.` prefix makes the left side the inherited property, while the right side
            // resolves to the enum type of the same name. C# allows a member and its type to share
            // a name in this way.
            this.LanguageKey = LanguageKey.Fr;
            // The language's own name, with its accented character, as opposed to an English
            // label. It is plain text with no placeholder.
            LanguageName = "Français";
            // Replaces Strings with a fresh, empty dictionary, so this instance starts with no
            // entries of its own before the indexer assignments that follow.
            Strings = new Dictionary<string, string>();

            // A bare "{0}" template passes its single argument through unchanged. For example,
            // string.Format("{0}", "abc") yields "abc", so a value can be shown through the same
            // lookup path as a real translation.
            this[TranslationKey.None] = "{0}";

            // Both login-screen texts are fixed phrases with no placeholders. The title is a name
            // rather than a translated sentence.
            this[TranslationKey.Login_Title] = "ZalveLix Monitor";
            this[TranslationKey.LoginPage_WrongSID] = "L'information SID est incorrecte";

            // The login and proxy form labels are all literal, with no arguments. ProxyLogin and
            // ProxyPassword hold the same words as LoginHint and PasswordHint, but they are
            // separate keys, so the two forms' labels can be changed independently.
            this[TranslationKey.Monitoring_LoginPage_WrongLogin] = "Nom d'utilisateur ou mot de passe incorrect";
            this[TranslationKey.Monitoring_LoginPage_ServerUrl] = "URL du serveur";
            this[TranslationKey.Monitoring_LoginPage_LoginHint] = "Nom d'utilisateur";
            this[TranslationKey.Monitoring_LoginPage_PasswordHint] = "Mot de passe";
            this[TranslationKey.Monitoring_LoginPage_LoginButton] = "Connexion";
            this[TranslationKey.Monitoring_LoginPage_Language] = "Langue";
            this[TranslationKey.Monitoring_LoginPage_UseProxy] = "Utiliser un proxy";
            this[TranslationKey.Monitoring_LoginPage_ProxyAddress] = "Adresse du proxy";
            this[TranslationKey.Monitoring_LoginPage_ProxyPort] = "Port du proxy";
            this[TranslationKey.Monitoring_LoginPage_ProxyLogin] = "Nom d'utilisateur";
            this[TranslationKey.Monitoring_LoginPage_ProxyPassword] = "Mot de passe";
            this[TranslationKey.Monitoring_LoginPage_ProxyError] = "L'athentification proxy a échouée";
            this[TranslationKey.Monitoring_LoginPage_FailedToReachTheServer] = "Serveur inaccessible";

            // The shop list screen uses four fixed labels. Empty is the text for a list with no
            // sites, and it takes no count.
            this[TranslationKey.Monitoring_ShopListPage_Title] = "Liste des sites";
            this[TranslationKey.Monitoring_ShopListPage_Empty] = "Aucune site";
            this[TranslationKey.Monitoring_ShopListPage_Logout] = "Déconnexion";
            this[TranslationKey.Monitoring_ShopListPage_Settings] = "Paramètres";

            // Entries for the menu that chooses a monitoring mode. Only AdminTools_Error takes an
            // argument: its {0} is filled with the address that could not be reached, so
            // formatting it with "host" yields "Impossible de se connecter à l'adresse host".
            this[TranslationKey.Monitoring_ChooseMonitoringPage_ShopMonitoring] = "Surveillance du site";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_BeaconMonitoring] = "Monitoring des beacons";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools] = "Administration";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools_Description] = "Avec un navigateur";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_AdminTools_Error] = "Impossible de se connecter à l'adresse {0}";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_TerminalManagement] = "Gestion des bornes";
            this[TranslationKey.Monitoring_ChooseMonitoringPage_Reports] = "Rapports";

            // Three keys cover the head count: many, exactly one and none. Only MultiPersons takes
            // a value; for example, 5 gives "5 personnes". The singular and zero forms are
            // complete phrases, so a caller must choose the key by count rather than format one
            // template for every number.
            this[TranslationKey.Monitoring_ShopMonitoringPage_MultiPersons] = "{0} personnes";
            this[TranslationKey.Monitoring_ShopMonitoringPage_SinglePerson] = "Une personne";
            this[TranslationKey.Monitoring_ShopMonitoringPage_NobodyPerson] = "Aucune personne";

            // Line monitoring labels. Customer and Position each insert one value after a fixed
            // prefix; for instance, Position with 3 gives "Position : 3". StaffComment and Comment
            // share a shape and differ only in prefix, which separates the internal note from the
            // visitor's own comment.
            this[TranslationKey.Monitoring_LineMonitoringPage_Checkpoints] = "Points de service";
            this[TranslationKey.Monitoring_LineMonitoringPage_Customers] = "Clients";
            this[TranslationKey.Monitoring_LineMonitoringPage_Customer] = "Client {0}";
            this[TranslationKey.Monitoring_LineMonitoringPage_Position] = "Position : {0}";
            this[TranslationKey.Monitoring_LineMonitoringPage_CheckpointStateChangedError] = "L'état inchangé";
            this[TranslationKey.Monitoring_LineMonitoringPage_NoCheckpoints] = "Aucune points de service";
            this[TranslationKey.Monitoring_LineMonitoringPage_NoCustomers] = "Il n'y a personne dans la file";
            // A confirmation question shown before a checkpoint closes. It is a full sentence with
            // no argument, so any identifying detail must appear elsewhere on screen.
            this[TranslationKey.Monitoring_LineMonitoringPage_CloseCheckpoint] = "Confirmez-vous la fermeture du point d'accès ?";
            this[TranslationKey.Monitoring_LineMonitoringPage_NoMonitoringMode] = "Aucune monitoring mode";
            this[TranslationKey.Monitoring_LineMonitoringPage_StaffComment] = "Commentaire interne : {0}";
            this[TranslationKey.Monitoring_LineMonitoringPage_Comment] = "Commentaire : {0}";
            // Two severity levels for terminal alerts. The warning asks for attention and the
            // error asks for intervention. Neither takes an argument naming the terminal.
            this[TranslationKey.Monitoring_LineMonitoringPage_TerminalWarning] = "Une des bornes demande votre attention";
            this[TranslationKey.Monitoring_LineMonitoringPage_TerminalError] = "Une des bornes demande votre intervention";

            // Texts for monitoring a single checkpoint. The Position key here has the same French
            // text as the line monitoring page's Position key, yet it is a separate key.
            this[TranslationKey.Monitoring_CheckpointMonitoring_UnregisteredCustomer] = "Visiteur anonyme";
            this[TranslationKey.Monitoring_CheckpointMonitoring_Position] = "Position : {0}";
            this[TranslationKey.Monitoring_CheckpointMonitoring_StartService] = "Démarrer le service";
            this[TranslationKey.Monitoring_CheckpointMonitoring_Waiting] = "En attente ...";
            this[TranslationKey.Monitoring_CheckpointMonitoring_FinishService] = "Terminer le service";
            this[TranslationKey.Monitoring_CheckpointMonitoring_Position] = "Position : {0}";
            this[TranslationKey.Monitoring_CheckpointMonitoring_Scanning] = "Surveillance avec des alertes";
            this[TranslationKey.Monitoring_CheckpointMonitoring_NobodyCalled] = "Personne n'est appelé à votre point de service pour le moment";
            this[TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeASAP] = "Au plus vite";
            // Needs two arguments, joined by a dash. For example, "10:00" and "10:15" produce
            // "10:00 - 10:15". With only one argument, string.Format would throw a
            // FormatException.
            this[TranslationKey.Monitoring_CheckpointMonitoring_WaitingModeAppointment] = "{0} - {1}";
            // The {0} slot sits after "pour le", so the inserted value reads as the object being
            // monitored. The sentence ends as a yes/no question, which suits a confirm dialog.
            this[TranslationKey.Monitoring_CheckpointMonitoring_MonitoringAlreadyActivated] = "La surveillance est déjà activée pour le {0}. Souhaitez-vous l'interrompre ?";
            // Distance appends a metre unit to one value; 12 gives "12 m". DistanceUnknown is a
            // separate plain word for when no number is available. OfflineSince puts its value
            // after "Depuis".
            this[TranslationKey.Monitoring_CheckpointMonitoring_Distance] = "{0} m";
            this[TranslationKey.Monitoring_CheckpointMonitoring_DistanceUnknown] = "Inconnue";
            this[TranslationKey.Monitoring_CheckpointMonitoring_OfflineSince] = "Depuis {0}";
            this[TranslationKey.Monitoring_CheckpointMonitoring_HasApproached] = "Est arrivé au point de service";

            // Check-in timing messages. The early and late variants wrap one value that must
            // already be text-formatted, such as "5 min", giving "5 min trop tôt" or "5 min de
            // retard". The on-time variant takes no argument.
            this[TranslationKey.Monitoring_CheckInPage_MessageToEarly] = "{0} trop tôt";
            this[TranslationKey.Monitoring_CheckInPage_MessageOnTime] = "A l'heure !";
            this[TranslationKey.Monitoring_CheckInPage_MessageTooLate] = "{0} de retard";
            this[TranslationKey.Monitoring_CheckInPage_AcceptAnyway] = "Accepter";
            this[TranslationKey.Monitoring_CheckInPage_FinishService] = "Confirmez-vous la fin de service de cette position ?";
            this[TranslationKey.Monitoring_CheckInPage_Close] = "Fermer";

            // Beacon list entries. LastSignal and Battery each take one value, while Id takes two,
            // separated by a slash; for example, 12 and 34 give "Id : 12/34". BeaconInfo_Empty is
            // a fixed message.
            this[TranslationKey.Monitoring_BeaconList_LastSignal] = "Dernier signal reçu le {0}";
            this[TranslationKey.Monitoring_BeaconList_Battery] = "Pile remplacée le {0}";
            this[TranslationKey.Monitoring_BeaconList_Id] = "Id : {0}/{1}";
            this[TranslationKey.Monitoring_BeaconInfo_Empty] = "Beacon a été perdu";

            // Dialog texts for an incoming call to the user's checkpoint, together with its accept
            // and decline button labels.
            this[TranslationKey.Monitoring_Dialog_HurryUp] = "Un nouvel appel à votre point de service !";
            this[TranslationKey.Monitoring_Dialog_ImComing] = "Je prends en charge";
            this[TranslationKey.Monitoring_Dialog_ImUnavailable] = "Je ne suis pas disponible";

            // The notification texts come in parallel checkpoint, line and shop variants, one per
            // monitoring scope. The scope-specific key must match the scope currently being
            // watched for the wording to be right.
            this[TranslationKey.Monitoring_Notification_StartErrorToast] = "Impossible de démarrer le service";
            this[TranslationKey.Monitoring_Notification_Monitoring_Checkpoint] = "Vous surveillez un point de service";
            this[TranslationKey.Monitoring_Notification_Monitoring_Line] = "Vous surveillez une file d'attente";
            this[TranslationKey.Monitoring_Notification_Monitoring_Shop] = "Vous surveillez le site";
            this[TranslationKey.Monitoring_Notification_HurryUp_Title] = "";
            this[TranslationKey.Monitoring_Notification_HurryUp_Text_Checkpoint] = "Un nouvel appel à votre point de service !";
            this[TranslationKey.Monitoring_Notification_HurryUp_Text_Line] = "Un nouvel appel pour votre file d'attente !";
            this[TranslationKey.Monitoring_Notification_HurryUp_Text_Shop] = "Un nouvel appel pour votre site !";

            // Three fixed loading-error sentences, for a failed data load, no network and an
            // unknown cause. All three end by inviting a retry later.
            this[TranslationKey.Monitoring_DataLoading_LoadDataError] = "Désolé, impossible de charger les données. Réessayez plus tard.";
            this[TranslationKey.Monitoring_DataLoading_NoNetworkConnectionError] = "Désolé, impossible d'établir la connexion. Réessayez plus tard.";
            this[TranslationKey.Monitoring_DataLoading_UnknownError] = "Une erreur inconnue s'est produite, désolé. Réessayez plus tard.";

            // Generic dialog buttons for the error prompts above.
            this[TranslationKey.Monitoring_Error_Retry] = "Réessayer";
            this[TranslationKey.Monitoring_Error_Cansel] = "Annuler";
            this[TranslationKey.Monitoring_Error_Ok] = "Ok";

            // One label per visitor position state. ManualFinished and AutoFinished share the same
            // text, so the label alone does not show how the service ended. The At and Since keys
            // are short connecting words for composing a state with a time.
            this[TranslationKey.Monitoring_PositionState_InLine] = "Dans la file";
            this[TranslationKey.Monitoring_PositionState_InLineExtraTime] = "Dans la file après report";
            this[TranslationKey.Monitoring_PositionState_CalledToCheckPoint] = "Appelé";
            this[TranslationKey.Monitoring_PositionState_CalledToCheckPointAfterExtraTime] = "Appelé après report";
            this[TranslationKey.Monitoring_PositionState_MovingToCheckPoint] = "Se dirige vers le point de service";
            this[TranslationKey.Monitoring_PositionState_NearCheckPoint] = "Approché";
            this[TranslationKey.Monitoring_PositionState_ServiceStarted] = "En service";
            this[TranslationKey.Monitoring_PositionState_ManualFinished] = "Service terminé";
            this[TranslationKey.Monitoring_PositionState_AutoFinished] = "Service terminé";
            this[TranslationKey.Monitoring_PositionState_Leaved] = "Quitté";
            this[TranslationKey.Monitoring_PositionState_Removed] = "Retiré";
            this[TranslationKey.Monitoring_PositionState_At] = "à";
            this[TranslationKey.Monitoring_PositionState_Since] = "à";

            // Checkpoint lifecycle states: paused, starting, started, finishing and finished. Each
            // takes one value, placed after "le" or "à", such as a date or time.
            this[TranslationKey.Monitoring_CheckpointStatus_Paused] = "Pause le {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Starting] = "En train de démarrer le {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Started] = "Démarré le {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Finishing] = "En train de fermer le {0}";
            this[TranslationKey.Monitoring_CheckpointStatus_Finished] = "Fermé le {0}";

            // Texts for the screens that block use until Bluetooth is turned on or the data
            // connection is back. The Bluetooth message explains its purpose: detecting available
            // lines and the user's arrival at the service point.
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Title] = "Activez votre connexion Bluetooth s'il vous plaît";
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Message] = "Elle permet d'identifier les files d'attente disponibles, ainsi que votre arrivée à le point de service.";
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_TurnOn] = "J'active";
            this[TranslationKey.Monitoring_BlockPage_EnableBluetooth_Cancel] = "Annuler";
            this[TranslationKey.Monitoring_BlockPage_Connection_Title] = "Vérifiez votre connexion de données, s'il vous plaît";
            this[TranslationKey.Monitoring_BlockPage_Connection_Message] = "Le serveur ZalveLix n'est pas accessible !";

            // The beacon service start-failure page, with its title, message and retry and cancel
            // buttons.
            this[TranslationKey.Monitoring_BeaconErrorPage_Title] = "Error";
            this[TranslationKey.Monitoring_BeaconErrorPage_Message] = "Sorry, we can not start beacon service. Please try again later.";
            this[TranslationKey.Monitoring_BeaconErrorPage_TryAgain] = "Try again";
            this[TranslationKey.Monitoring_BeaconErrorPage_Cancel] = "Cancel";

            // A yes/no confirmation before logging out.
            this[TranslationKey.Monitoring_LogoutConfirmation_Message] = "Etes-vous sûr de vouloir vous déconnecter ?";
            this[TranslationKey.Monitoring_LogoutConfirmation_Yes] = "Oui";
            this[TranslationKey.Monitoring_LogoutConfirmation_No] = "Non";

            // Multi-visitor checkpoint screen. Title takes one value. CheckpointStatus ends with
            // "depuis" and no placeholder, so a running duration must be shown next to it.
            // ReservedTimeSlot needs two values; for example, "9:00" and "9:30" give "Plage
            // horaire : 9:00 - 9:30".
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Title] = "Surveillance {0}";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_CheckpointStatus] = "Démarré à {0}, depuis";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_OccupiedPlaces] = "Arrivés";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Waiting] = "Attendus";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_FreePlaces] = "Libres";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_TotalSum] = "Total";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_AddVisitor] = "Ajouter";
            // EndService is labelled as moving to the next group, which matches the
            // NextGroupQuestion confirmation and its Yes and No buttons further down.
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_EndService] = "Groupe suivant";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_VisitorCode] = "Code {0}";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NobodyComing] = "Il n'y a personne à votre point de service";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion] = "Démarrer l'accueil pour le groupe suivant ?";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_YesButtonText] = "Oui";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_NextGroupQuestion_NoButtonText] = "Non";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_Visitors] = "Visiteurs";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_LastAddedVisitor] = "Dernier visiteur ajouté";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_ReservedTimeSlot] = "Plage horaire : {0} - {1}";
            this[TranslationKey.Monitoring_MultiVisitorsCheckpoint_SuccessfullRequest] = "Réservation ajoutée";

            // Visitor detail labels. Reserved takes one value and ends with "pour", so more text
            // is expected to follow on screen. Smartphone, SMS, PaperTicket and NFC name the
            // reservation channels listed under ReservationMode.
            this[TranslationKey.Monitoring_VisitorInfo_Reserved] = "Réservé à {0} pour";
            this[TranslationKey.Monitoring_VisitorInfo_ReservationMode] = "Réservé avec";
            this[TranslationKey.Monitoring_VisitorInfo_Smartphone] = "Smartphone";
            this[TranslationKey.Monitoring_VisitorInfo_SMS] = "SMS";
            this[TranslationKey.Monitoring_VisitorInfo_PaperTicket] = "Ticket papier";
            this[TranslationKey.Monitoring_VisitorInfo_NFC] = "Carte NFC";
            this[TranslationKey.Monitoring_VisitorInfo_TimeSlot] = "Plage horaire";
            this[TranslationKey.Monitoring_VisitorInfo_InServiceSince] = "En service depuis";
            this[TranslationKey.Monitoring_VisitorInfo_Presented] = "Présenté comme";
            this[TranslationKey.Monitoring_VisitorInfo_Postpone] = "Décaler";
            this[TranslationKey.Monitoring_VisitorInfo_RemoveFromLine] = "Supprimer de la file";

            // New-visitor entry texts. ErrorCode inserts the code that was not found.
            // AlreadyInService is a standalone warning.
            this[TranslationKey.Monitoring_NewVisitor_Title] = "Nouveau visiteur";
            this[TranslationKey.Monitoring_NewVisitor_Code] = "Code";
            this[TranslationKey.Monitoring_NewVisitor_ErrorCode] = "Code introuvable {0}, interrogation du serveur ZalveLix";
            this[TranslationKey.Monitoring_NewVisitor_AlreadyInService] = "Déjà en service !";

            // Terminal management list texts: the title, the empty-list message and a confirmation
            // before closing a terminal.
            this[TranslationKey.Monitoring_TerminalsManagement_Title] = "Gestion des bornes";
            this[TranslationKey.Monitoring_TerminalsManagement_Empty] = "Aucune borne trouvée";
            this[TranslationKey.Monitoring_TerminalsManagement_CloseTerminal] = "Confirmez-vous la fermeture du borne ?";

            // Each terminal supply (paper tickets, NFC cards and coins) has a zero, a single and a
            // multiple form. The zero form takes no arguments, while the others take two. For
            // example, 3 and 50 give "3 tickets de 50", meaning a count out of a capacity.
            this[TranslationKey.Monitoring_Terminal_Paper] = "Tickets papier";
            this[TranslationKey.Monitoring_Terminal_ZeroTicketsAmount] = "Aucun ticket";
            this[TranslationKey.Monitoring_Terminal_SingleTicketsAmount] = "{0} ticket de {1}";
            this[TranslationKey.Monitoring_Terminal_MultiTicketsAmount] = "{0} tickets de {1}";
            this[TranslationKey.Monitoring_Terminal_NfcCards] = "Cartes NFC";
            this[TranslationKey.Monitoring_Terminal_ZeroCardsAmount] = "Aucune carte";
            this[TranslationKey.Monitoring_Terminal_SingleCardsAmount] = "{0} carte de {1}";
            this[TranslationKey.Monitoring_Terminal_MultiCardsAmount] = "{0} carte de {1}";
            this[TranslationKey.Monitoring_Terminal_CoinReceiver] = "Monnayeur";
            this[TranslationKey.Monitoring_Terminal_ZeroCoinsAmount] = "Aucune pièce";
            this[TranslationKey.Monitoring_Terminal_SingleCoinsAmount] = "{0} pièce de {1}";
            this[TranslationKey.Monitoring_Terminal_MultiCoinsAmount] = "{0} pièce de {1}";
            // Supply level statuses (empty, running out, no alert and full), followed by the
            // actions to mark a supply full or empty or to enter an exact quantity.
            this[TranslationKey.Monitoring_Terminal_Empty] = "Est vide";
            this[TranslationKey.Monitoring_Terminal_RunningOut] = "Est bientôt vide";
            this[TranslationKey.Monitoring_Terminal_Ok] = "Pas d'alerte";
            this[TranslationKey.Monitoring_Terminal_Full] = "Est plein";
            this[TranslationKey.Monitoring_Terminal_SetAsFull] = "Marquer plein";
            this[TranslationKey.Monitoring_Terminal_SetAsEmpty] = "Marquer vide";
            this[TranslationKey.Monitoring_Terminal_SetAnotherValue] = "Définir la quantité";
            // Titles for the quantity input dialog, one per supply type, plus the label for the
            // value field. IsOperating labels the terminal's working state.
            this[TranslationKey.Monitoring_Terminal_AmountNfcCardsTitle] = "Nombre de cartes NFC";
            this[TranslationKey.Monitoring_Terminal_AmountCoinsTitle] = "Nombre de pièces";
            this[TranslationKey.Monitoring_Terminal_AmountPaperTicketTitle] = "Nombre de tickets papier";
            this[TranslationKey.Monitoring_Terminal_AmountValue] = "Valeur";
            this[TranslationKey.Monitoring_Terminal_IsOperating] = "En fonctionnement";

            // Simplified group check-in screen. StartedAt and RunningFor are bare labels that have
            // a time or duration shown beside them. Nobody tells the operator to scan a barcode or
            // type a reservation code.
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_StartedAt] = "Groupe démarré à";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_RunningFor] = "Depuis";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Nobody] = "Scannez le code barre présenté ou ajoutez un visiteur par son code de réservation";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Group] = "Groupe";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_ReservationCode] = "Code de réservation";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Decline] = "Refuser";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_Error] = "Erreur";
            this[TranslationKey.Monitoring_SimpleMultiVisitorsCheckpoint_AlreadyScanned] = "Déjà contrôlé";

            // Two labels that distinguish monitoring by time slot from monitoring by the last
            // visitor.
            this[TranslationKey.Monitoring_ChooseCheckpointMonitoring_TimeSlot] = "Surveillance de la plage horaire";
            this[TranslationKey.Monitoring_ChooseCheckpointMonitoring_LastVisitor] = "Surveillance du dernier visiteur";

            // Takes a minute count; 5 gives "Aucune connexion de données depuis 5 min". The unit
            // is already in the text, so the caller must pass minutes, not seconds.
            this[TranslationKey.Monitoring_ConnectionLostNotification] = "Aucune connexion de données depuis {0} min";

            // Results of checking a reservation code against the server. CodeAlreadyControlled
            // needs two values, the reservation and the time of the earlier check. CodeWasRemoving
            // takes only the reservation.
            this[TranslationKey.Monitoring_ServerIsNotResponding] = "Impossible de contacter le serveur ZalveLix. Vérifiez votre connexion aux données.";
            this[TranslationKey.Monitoring_CodeNotAuthentic] = "Ce code n'a pas été attribué aujourd'hui. Il est fort probable que ce support n'est pas authentique.";
            this[TranslationKey.Monitoring_CodeAlreadyControlled] = "La réservation {0} a déjà été contrôlée à {1} aujourd'hui.";
            this[TranslationKey.Monitoring_CodeWasRemoving] = "La réservation {0} a été supprimée. Elle n'est plus valide.";

            // The entry in the reports menu for appointments. The key names keep their spelling as
            // declared in TranslationKey.
            this[TranslationKey.Monitoring_Reports_Appoinments] = "Rendez-vous";

            // Field labels for the appointment list and editor, plus add, edit and remove actions
            // and a yes/no removal confirmation. The Name field uses the French word for first
            // name.
            this[TranslationKey.Monitoring_Appoinments_Line] = "File d'attente";
            this[TranslationKey.Monitoring_Appoinments_Date] = "Date";
            this[TranslationKey.Monitoring_Appoinments_Name] = "Prénom";
            this[TranslationKey.Monitoring_Appoinments_Email] = "Courriel";
            this[TranslationKey.Monitoring_Appoinments_Phone] = "Téléphone";
            this[TranslationKey.Monitoring_Appoinments_Comment] = "Commentaire";
            this[TranslationKey.Monitoring_Appoinments_Service] = "Motif";
            this[TranslationKey.Monitoring_Appoinments_Services] = "Motifs";
            this[TranslationKey.Monitoring_Appoinments_TimeRange] = "Plage horaire";
            this[TranslationKey.Monitoring_Appoinments_PrivateComment] = "Commentaire interne";
            this[TranslationKey.Monitoring_Appoinments_AddAppointment] = "Ajouter un rendez-vous";
            this[TranslationKey.Monitoring_Appoinments_EditAppointment] = "Modifier";
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment] = "Supprimer";
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_Confirmation] = "Supprimer le rendez-vous ?";
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_Yes] = "Oui";
            this[TranslationKey.Monitoring_Appoinments_RemoveAppointment_No] = "Non";

            // Labels for the appointment time and comment step. Next and Update suggest the same
            // screen serves both creating and editing.
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Comments] = "Commentaire";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_InternalComments] = "Commentaire interne";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Time] = "Plage horaire";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Next] = "Suivant";
            this[TranslationKey.Monitoring_SelectAppoinmentDateTime_Update] = "Modifier";

            // Customer lookup by phone, with an option to create a new customer. The gender
            // choices include a not-selected state.
            this[TranslationKey.Monitoring_SelectAppoinmentCustomer_PhoneNumber] = "Téléphone";
            this[TranslationKey.Monitoring_SelectAppoinmentCustomer_NewCustomer] = "Nouveau client";
            this[TranslationKey.Monitoring_SelectAppoinmentCustomer_Create] = "Créer";

            this[TranslationKey.Monitoring_NewCustomer_LastName] = "Nom";
            this[TranslationKey.Monitoring_NewCustomer_Gender] = "Civilité";
            this[TranslationKey.Monitoring_NewCustomer_NotSelected] = "Non selectionnée";
            this[TranslationKey.Monitoring_NewCustomer_Male] = "Monsieur";
            this[TranslationKey.Monitoring_NewCustomer_Female] = "Madame";

            // Shown when a scanned code is rejected, asking the operator to type it in by hand.
            this[TranslationKey.Monitoring_IncorrectCodeFromScanner] = "Le code scanné n'est pas correct. Saisissez-le manuellement, s'il vous plaît";

            // Paper roll alert. The title puts one value before the comma, and the body inserts
            // the remaining ticket count; 20 gives "Il reste 20 tickets dans le rouleau…". The
            // dialog then offers an immediate or a postponed answer.
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert] = "{0}, alerte rouleau papier";
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert_Change] = "Il reste {0} tickets dans le rouleau. Pouvez-vous changer de rouleau et déclarer ?";
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeYes] = "Oui";
            this[TranslationKey.Monitoring_Terminal_PaperRollAlert_ChangeLater] = "Plus tard";

            // Labels for editing a checkpoint's host name and its opening and closing times.
            this[TranslationKey.Monitoring_CheckpointManagement_HostName] = "Nom de l'hôte";
            this[TranslationKey.Monitoring_CheckpointManagement_StartTime] = "Heure de démarrage";
            this[TranslationKey.Monitoring_CheckpointManagement_EndTime] = "Heure de clôture";
            this[TranslationKey.Monitoring_CheckpointManagement_Apply] = "Appliquer";

            // A fixed message for a line that has no room left.
            this[TranslationKey.LineIsFullyBooked] = "La file d'attente est pleine";

            // Night club history entries. Each action (joined, called, arrived, put on hold, let
            // in and removed) is followed by "depuis" and one value. The verbs that follow are the
            // matching operator buttons.
            this[TranslationKey.NightClubCheckpoint_JoinWith] = "Joint depuis {0}";
            this[TranslationKey.NightClubCheckpoint_CalledWith] = "Appelé depuis {0}";
            this[TranslationKey.NightClubCheckpoint_ArrivedWith] = "Arrivé depuis {0}";
            this[TranslationKey.NightClubCheckpoint_PutOnHoldWith] = "Mis en attente depuis {0}";
            this[TranslationKey.NightClubCheckpoint_EnteredWith] = "Laissé passer depuis {0}";
            this[TranslationKey.NightClubCheckpoint_RemovedWith] = "Supprimé depuis {0}";
            this[TranslationKey.NightClubCheckpoint_Tel] = "Tél {0}";
            this[TranslationKey.NightClubCheckpoint_RequestToApproach] = "Demander d'approcher";
            this[TranslationKey.NightClubCheckpoint_PutOnHold] = "Mettre en attente";
            this[TranslationKey.NightClubCheckpoint_Enter] = "Laisser passer";
            this[TranslationKey.NightClubCheckpoint_Remove] = "Décliner";
            this[TranslationKey.NightClubCheckpoint_History] = "Historique";
            this[TranslationKey.NightClubCheckpoint_Return] = "Retour";
            this[TranslationKey.NightClubCheckpoint_DeleteVisitor] = "Confirmez-vous la suppression de visiteur ?";
            // A minute display with the unit appended; 7 gives "7 min".
            this[TranslationKey.NightClubCheckpoint_Min] = "{0} min";
            this[TranslationKey.NightClubCheckpoint_Search] = "Rechercher";
            this[TranslationKey.NightClubCheckpoint_AddVisitor_Telephone] = "Nouveau visiteur, téléphone";
            this[TranslationKey.NightClubCheckpoint_Visitor] = "Visiteur";
            this[TranslationKey.NightClubCheckpoint_SearchByReservationCode] = "Recherche par code de réservation";
            this[TranslationKey.NightClubCheckpoint_MonitoringOf] = "{0}, surveillance";
            this[TranslationKey.NightClubCheckpoint_AddVisitorBasic] = "Ajouter un visiteur, informations de base";
            this[TranslationKey.NightClubCheckpoint_JoiningInProgress] = "Insertion dans la file en cours ...";
            this[TranslationKey.NightClubCheckpoint_CallByPhone] = "Appeler au téléphone";
            // The caller splits a duration into hours and minutes before formatting. For example,
            // 85 minutes passed as 1 and 25 gives "1 h 25 min". The WaitingTime pair picks the
            // hour form or the minute-only form, and the choice between them is left to the code
            // that uses the keys.
            this[TranslationKey.NightClubCheckpoint_HoursMinutes] = "{0} h {1} min";
            this[TranslationKey.NightClubCheckpoint_WaitingTime_HourMin] = "Temps d'attente : {0} h {1} min";
            this[TranslationKey.NightClubCheckpoint_WaitingTime_Min] = "Temps d'attente : {0} min";

            // Position detail lines, each inserting one value after a label and a colon.
            this[TranslationKey.PositionInfo_ReservationMode] = "Réservé avec : {0}";
            this[TranslationKey.PositionInfo_Language] = "Langue : {0}";

            // The optional comment step for an appointment, with a way to skip it.
            this[TranslationKey.Comment_Title] = "Commentaire";
            this[TranslationKey.Comment_Description] = "Précision sur votre rendez-vous";
            this[TranslationKey.Comment_Ignore] = "Ignorer";

            // Availability choices. Immediately and the phrased "dans 1 minute" and "dans 3
            // minutes" are sentences, while 5 to 25 minutes are bare durations. The unavailability
            // header has separate 1- and 3-minute labels.
            this[TranslationKey.SelectAvailabilityDuration_MyAvailability] = "Ma disponibilité est :";
            this[TranslationKey.SelectAvailabilityDuration_Immediately] = "Immédiate";
            this[TranslationKey.SelectAvailabilityDuration_InOneMinute] = "dans 1 minute";
            this[TranslationKey.SelectAvailabilityDuration_InThreeMinutes] = "dans 3 minutes";
            this[TranslationKey.SelectAvailabilityDuration_InFiveMinutes] = "5 min";
            this[TranslationKey.SelectAvailabilityDuration_InTenMinutes] = "10 min";
            this[TranslationKey.SelectAvailabilityDuration_InFifteenMinutes] = "15 min";
            this[TranslationKey.SelectAvailabilityDuration_InTwentyMinutes] = "20 min";
            this[TranslationKey.SelectAvailabilityDuration_InTwentyFiveMinutes] = "25 min";
            this[TranslationKey.SelectAvailabilityDuration_ImUnavailable] = "Mon indisponibilité est";
            this[TranslationKey.SelectAvailabilityDuration_OneMinute] = "1 minute";
            this[TranslationKey.SelectAvailabilityDuration_ThreeMinutes] = "3 minutes";

            // Two fixed line-availability messages: closed for now, or unavailable or overloaded.
            // Neither names the line.
            this[TranslationKey.LineIsNotAvailable] = "La file d'attente est fermée pour l'instant, réessayez plus tard.";
            this[TranslationKey.LineIsClosedOrOvercharged] = "La file d'attente est indisponible ou surchargée";

            // Settings screen labels. The arrival-timing entries (on time, late, early and error)
            // label the sound choices, which can be reset to their defaults.
            this[TranslationKey.Settings_Title] = "Paramètres";
            this[TranslationKey.Settings_ByDefault] = "Par défaut";
            this[TranslationKey.Settings_MonitoringAlert] = "Surveillance avec les alertes";
            this[TranslationKey.Settings_InTimePosition] = "Arrivée à l'heure";
            this[TranslationKey.Settings_LatePosition] = "Arrivée en retard";
            this[TranslationKey.Settings_InAdvancePosition] = "Arrivée en avance";
            this[TranslationKey.Settings_ErrorPosition] = "Erreur";
            this[TranslationKey.Settings_ResetToDefaultSounds] = "Remettre les sons par défaut";

            // Actions on a visitor position: declaring availability and opening a chat.
            this[TranslationKey.PositionAction_InidicateMyAvailability] = "Déclarer ma disponibilité";
            this[TranslationKey.PositionAction_OpenChat] = "Chat";

            // Chat_Title takes the other party's name. Chat_You labels the user's own messages.
            this[TranslationKey.Chat_Title] = "Chat with {0}";
            this[TranslationKey.Chat_NoMessages] = "No messages";
            this[TranslationKey.Chat_You] = "Vous";

            // Join channel options: SMS, an on-screen call, email and appointment.
            this[TranslationKey.JoinModeChoice_SMS] = "SMS";
            this[TranslationKey.JoinModeChoice_Screen] = "Appel à l'écran";
            this[TranslationKey.JoinModeChoice_Email] = "Courriel";
            this[TranslationKey.JoinModeChoice_Appointment] = "Rendez-vous";

            // Checkout and time slot choice texts. AvailableTime_EmptyMessage covers the case
            // where no slot is left.
            this[TranslationKey.SelectCheckpoint_SelectServicePoint] = "Sélectionnez un point de service";

            this[TranslationKey.CheckoutTime_Message] = "Votre rdv";
            this[TranslationKey.CheckoutTime_Asap] = "Le plus tôt possible";
            this[TranslationKey.CheckoutTime_CertainTime] = "Aujourd'hui sur un créneau de mon choix";

            this[TranslationKey.AvailableTime_Message] = "Mon créneau";
            this[TranslationKey.AvailableTime_EmptyMessage] = "Désolé, il n'y a plus de créneaux disponibles";

            // Per-checkpoint monitoring settings. Title takes the checkpoint name. DisplayDelay
            // states that its value is in seconds, so any input bound to it should use seconds.
            // ParticipantsNumber and LastSyncDate each insert one value.
            this[TranslationKey.CheckpointMonitoringSettings_Title] = "Surveillance {0}, paramètres";
            this[TranslationKey.CheckpointMonitoringSettings_PlaySoundOnEachScan] = "Jouer les sons lors des scans";
            this[TranslationKey.CheckpointMonitoringSettings_VibrateWhenNextGroup] = "Vibrer quand le prochain groupe doit démarrer";
            this[TranslationKey.CheckpointMonitoringSettings_DisplayDelay] = "Délai d'affichage de la position conforme (en secondes)";
            this[TranslationKey.CheckpointMonitoringSettings_ReadCodeWithCamera] = "Lire les QR codes avec le caméra du téléphone";
            this[TranslationKey.CheckpointMonitoringSettings_ParticipantsNumber] = "Nombre de participants en memoire : {0}";
            this[TranslationKey.CheckpointMonitoringSettings_LastSyncDate] = "Dernière synchronisation : {0}";

            // Later keys follow one another without the grouping blank lines used above, and they
            // span several screens: new-visitor titles, join mode titles, bottom buttons and
            // position actions.
            this[TranslationKey.Checkpoint_NewVisitor_Title] = "Nouveau visiteur";
            this[TranslationKey.NightClub_NewVisitor_Title] = "Ajouter un visiteur";
            this[TranslationKey.JoinModeChoice_Title] = "Mode d'inscription";
            this[TranslationKey.JoinModeChoice_NightClubTitle] = "Comment appeler le visiteur";
            this[TranslationKey.Monitoring_BottomsButtons_SelectCustomer] = "Choisir le client";
            this[TranslationKey.Monitoring_BottomsButtons_Update] = "Mettre à jour";
            this[TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_FinishButton] = "Terminer le service";
            this[TranslationKey.Monitoring_CheckPointMonitoringPage_PositionScreen_RemoveButton] = "Supprimer de la file";
            this[TranslationKey.Monitoring_CheckpointMonitoring_HoldReservation] = "Mettre la réservation en attente";
            // Reservation check errors that take arguments. AppointmentTimeSlotInPast needs the
            // reservation and its slot, and PositionWasServiced needs the reservation and a
            // service start. The other messages take one value or none.
            this[TranslationKey.Monitoring_ComplexReservationCode_InvalidQrCodeFormat] = "Le QR code de la réservation {0} a un format inconnu";
            this[TranslationKey.Monitoring_ErrorHelper_AppointmentTimeSlotInPast] = "Le créneau de la réservation {0} est déjà passé ({1})";
            this[TranslationKey.Monitoring_ErrorHelper_TimeSlotIsNotFree] = "Le créneau de la réservation {0} n'est pas libre";
            this[TranslationKey.Monitoring_ErrorHelper_PositionIsAlreadyInQueue] = "Le visiteur est déjà dans la file";
            this[TranslationKey.Monitoring_NewVisitor_CodeTitle] = "Code du visiteur";
            this[TranslationKey.Monitoring_NewVisitor_CodeTitle_NightClub] = "Code de réservation";
            this[TranslationKey.Monitoring_NewVisitor_InvalidQr] = "Le QR code de la réservation {0} n'est pas valide";
            this[TranslationKey.Monitoring_PositionWasServiced] = "La réservation {0} est en service depuis {1}";
            this[TranslationKey.Monitoring_Qr_Code_Not_Of_This_Type] = "Le QR code de la réservation {0} n'est pas de ce type";
            // Two more night club actions: letting the visitor in and removing them from the line.
            this[TranslationKey.NightClubCheckpoint_DialIn] = "Faire entrer";
            this[TranslationKey.NightClubCheckpoint_RemoveCustomerFromLine] = "Retirer le visiteur de la file";
            // Headers with a trailing colon, placed above the availability duration choices.
            this[TranslationKey.SelectAvailabilityDuration_YouAreUnavailbleForThe] = "Vous êtes indisponible pendant :";
            this[TranslationKey.SelectAvailabilityDuration_YouHaveTimeUntilYourTurn] = "Vous avez du temps avant votre tour :";
            // Labels for the three monitoring perimeters: shop, line and checkpoint.
            this[TranslationKey.PerimeterOfShop] = "Surveillance du magasin";
            this[TranslationKey.PerimeterOfLine] = "Surveillance de la file";
            this[TranslationKey.PerimeterOfCheckpoint] = "Surveillance du point de service";
            // Called-visitor messages for the same three perimeters, in the same shop, line and
            // checkpoint order.
            this[TranslationKey.ShopClientCalled] = "Un visiteur du magasin a été appelé";
            this[TranslationKey.LineClientCalled] = "Un visiteur de la file a été appelé";
            this[TranslationKey.CheckpointClientCalled] = "Un visiteur a été appelé au point de service";
            // The last entry, for when nothing has been selected to monitor.
            this[TranslationKey.SavingMonitoringQueueController_RecordIsNull] = "Rien n'est choisi pour la surveillance";
        }
    }
}
