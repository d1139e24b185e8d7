/*
 * Reloads every user-visible text on the main form from the translator's INI sections MAINFORM,
 * DASHBOARD, KONTAKTE, OPTIONEN, HILFE and INFO, reading each value as UTF-8 by section and key.
 * Most values are assigned straight to a control's Text or HeaderText. Others go through
 * labelFitter.setFontSizeForControl together with the target control. Along the way it reformats
 * the version date for the current keylanguage and picks the tooltip title and text for the
 * current tippart. It also stores a few translated strings in variablen and ends by setting
 * variablen.labeller. The date step runs first because the option and info texts built later read
 * its result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Forms;
using USBDEVINFO;

namespace BrideVex
{
    public partial class MainForm : MetroForm
    {

        /// <summary>
        /// Each call assigns every text it touches from scratch, so it can run again after
        /// keylanguage or the translator changes. The only place that reads a value set earlier in
        /// the same call is ArchiveLabel, which copies AddressLabel. tippart,
        /// variablen.Versiondate, Workversion, Version, supporter, appstart and licensesplit must
        /// already be set when it is called.
        /// </summary>
        public void language()
        {
            // Only used inside the two language branches. Outside them it is never read, so it
            // needs no initial value.
            DateTime versionDate;
            // Both language branches parse Versiondate with germanCulture, so the stored value
            // must be a date that culture can read, or DateTime.Parse throws FormatException. For
            // "DEU" the result overwrites Versiondate itself; for "ENG" only the date shown takes
            // the English form, so Versiondate stays German for the next call. An empty
            // Versiondate, or a language other than "DEU" or "ENG", leaves it unchanged.
            if (variablen.keylanguage == "DEU" && variablen.Versiondate != "")
            {

                versionDate = DateTime.Parse(variablen.Versiondate, germanCulture);
                variablen.Versiondate = versionDate.ToString("d", germanCulture);

            }
            // Starts from Versiondate after the "DEU" rewrite above. When the "ENG" branch does
            // not run, the update text and the info date show the stored value exactly as it is.
            string shownDate = variablen.Versiondate;
            if (variablen.keylanguage == "ENG" && variablen.Versiondate != "")
            {

                // For "ENG" the date is read in germanCulture and shown in englishCulture's
                // short date pattern.
                versionDate = DateTime.Parse(variablen.Versiondate, germanCulture);
                shownDate = versionDate.ToString("d", englishCulture);
            }


            // The tooltip keys are built from tippart. For example, a tippart of "X" reads
            // "X_title" and "X_text" from section TOOLTIPS. A different tippart on the next call
            // picks a different tooltip pair.
            tiptitle = translator.ReadIniValueUtf8("TOOLTIPS", tippart + "_title");
            tiptext = translator.ReadIniValueUtf8("TOOLTIPS", tippart + "_text");

            // The five tab page captions come from MAINFORM, the same section as the tray menu
            // entries below.
            tabPage1_Dashboard.Text = translator.ReadIniValueUtf8("MAINFORM", "tabPage1_Dashboard");
            ContactsTabPage.Text = translator.ReadIniValueUtf8("MAINFORM", "tabPage2_kontakt");
            OptionsTabPage.Text = translator.ReadIniValueUtf8("MAINFORM", "tabPage3_option");
            HelpTabPage.Text = translator.ReadIniValueUtf8("MAINFORM", "tabPage4_hilfe");
            InfoTabPage.Text = translator.ReadIniValueUtf8("MAINFORM", "tabPage5_info");
            TrayShowMenuItem.Text = translator.ReadIniValueUtf8("MAINFORM", "toolStripMenuItem_TI_max");
            TrayExitMenuItem.Text = translator.ReadIniValueUtf8("MAINFORM", "toolStripMenuItem_TI_close");
            // zipma and unzipma are kept as strings in variablen, not on a control. They only
            // change language when this method runs again.
            variablen.zipma = translator.ReadIniValueUtf8("MAINFORM", "zipma");
            variablen.unzipma = translator.ReadIniValueUtf8("MAINFORM", "unzipma");
            ExportLabel.Text = translator.ReadIniValueUtf8("MAINFORM", "label_reader");




            // These calls pass the translated text and the target control to labelFitter instead
            // of assigning Text directly. How the text and font end up on the control is decided
            // inside setFontSizeForControl.
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_schloss"), welcomeLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_message"), ReplyDateLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_message2"), messageLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_kontakte_waehlen"), captionLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_decrypt_encrypt"), LiveUserLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_decrypt_encrypt2"), LiveStatusLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_decrypt_encrypt3"), LiveSenderLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_decrypt_encrypt4"), LiveTimeLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_decrypt_encrypt5"), label_dashboard_decrypt_encrypt5);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_decrypt_encrypt6"), label_dashboard_decrypt_encrypt6);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_decrypt_encrypt7"), label_dashboard_decrypt_encrypt7);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_filenameicon"), label_dashboard_filenameicon);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_filenameicon"), label_dashboard_filenameicon);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_choose"), label_PDFZIP);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("DASHBOARD", "label_choose"), label_PDFZIP);

            // RecipientListLabel and LiveCountLabel read the same key,
            // label_dashboard_schlusselgruppe, so both always show the same text.
            RecipientListLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_schlusselgruppe");
            GroupListLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_person");
            LiveHintLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_gruppen");
            selectedPersonLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen");
            LiveCountLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_schlusselgruppe");
            LiveMessageLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "headline4");
            // ContactListLabel uses label_choose, the key also handed to labelFitter for
            // label_PDFZIP above. Here it is assigned plainly, without the fitting step.
            ContactListLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_choose");

            DecryptFileTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_msgback");
            GroupTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_auswahl_bestaetigen");
            DownloadTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_auswahl_zurueck");
            ImportTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_Durchsuchen");
            RestoreTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_alleEntfernen");
            messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message");
            BackupTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_empfaengerauswahl");
            sendTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_cryptnow");
            ExportTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_showfiles");
            // These three are grid column captions, so they go to HeaderText rather than Text.
            NameColumn.HeaderText = translator.ReadIniValueUtf8("DASHBOARD", "Column1");
            DateColumn.HeaderText = translator.ReadIniValueUtf8("DASHBOARD", "Datum");
            SizeColumn.HeaderText = translator.ReadIniValueUtf8("DASHBOARD", "groesse");
            ZipTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "FindAutoBtn");


            // This is the one appearance property set in this method, and it is reapplied on every
            // call together with the texts.
            this.EncryptProgressBar.BackColor = Color.White;

            // TitleLabel/RemainingLabel, SizeLabel/AdminHintLabel1 and CountLabel/AdminHintLabel2
            // each receive the same KONTAKTE key through labelFitter.
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_verwalten_klick"), TitleLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_hinzufuegen_lokal"), SizeLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_hinzufuegen_authdatei"), CountLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_verwalten_klick"), RemainingLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_hinzufuegen_lokal"), AdminHintLabel1);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_hinzufuegen_authdatei"), AdminHintLabel2);

            // Assigning Text replaces whatever the text box holds, so any content typed into these
            // boxes is lost when the language is reloaded.
            ReplyTextBox.Text = translator.ReadIniValueUtf8("KONTAKTE", "textBox_kontakte_usbstickani1");
            NoteTextBox.Text = translator.ReadIniValueUtf8("KONTAKTE", "textBox_kontakte_auth_info");
            HeadlineLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "kontakte_headline1");
            ExportNameLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "oneway_headline");

            PathLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_verwaltenheadline");

            // The same KONTAKTE keys fill three groups of labels: the Client labels here, the
            // BackupStatus, Backup and Import labels right after them, and the ServerPort,
            // AddressBook and Search labels further down. Changing one resource entry changes all
            // of them.
            ClientFirstNameLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_bearbeiten_vorname");
            ClientLastNameLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_bearbeiten_nachname");
            ClientEmailLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakt_bearbeiten_email");
            BackupStatusLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_bearbeiten_vorname");
            BackupLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_bearbeiten_nachname");
            ImportLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakt_bearbeiten_email");

            // RestoreLabel takes its caption from the KONTAKTE oneway_pw entry, next to
            // ExportNameLabel's oneway_headline above.
            RestoreLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "oneway_pw");

            KeyGroupNameLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_gruppenname");
            KeyGroupPassphraseLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_passphraseneu");


            // The MAINFORM cancel and apply keys are shared by tiles on several pages, also by
            // MessageDeleteTile and MessageMoveTile in the options part below. One resource entry
            // sets every one of these tiles.
            CancelClientTile.Text = translator.ReadIniValueUtf8("MAINFORM", "mainform_abbruch");
            SaveClientTile.Text = translator.ReadIniValueUtf8("MAINFORM", "mainform_uebernehmen");
            SaveKeyGroupTile.Text = translator.ReadIniValueUtf8("MAINFORM", "mainform_uebernehmen");
            CancelKeyGroupTile.Text = translator.ReadIniValueUtf8("MAINFORM", "mainform_abbruch");


            // OpenMenuItem and EditCompanyMenuItem share toolStripMenuItem_kontakt_bearbeiten, so
            // both menu entries always read the same.
            OpenMenuItem.Text = translator.ReadIniValueUtf8("KONTAKTE", "toolStripMenuItem_kontakt_bearbeiten");
            DeleteMenuItem.Text = translator.ReadIniValueUtf8("KONTAKTE", "toolStripMenuItem_kontakt_loeschen");
            EditCompanyMenuItem.Text = translator.ReadIniValueUtf8("KONTAKTE", "toolStripMenuItem_kontakt_bearbeiten");
            ServerPortLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_bearbeiten_vorname");
            AddressBookLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_bearbeiten_nachname");
            SearchLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakt_bearbeiten_email");
            ArrowLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "label_kontakte_securykey");
            ActionTile.Text = translator.ReadIniValueUtf8("KONTAKTE", "tile_kontakt_anlegen");


            KeyLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "optionen_headline_start");
            // SyncTimeLabel is assigned again near the end of the method from INFO
            // label_info_info_version and Version. That later value is the one the label holds
            // after the call.
            SyncTimeLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_info_info_version") + variablen.Workversion;
            PortLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_update_status");
            // This text reads shownDate, so the date rewrite at the top must run first. It joins
            // two translated parts around Workversion, adds a CR LF line break, then the date
            // caption and the date.
            AddressLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_update_status_text1")
                                         + variablen.Workversion + translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_update_status_text2") + "\r\n" +
                                         translator.ReadIniValueUtf8("INFO", "label_info_info_date") + shownDate;
            // ArchiveLabel copies the composed update text before the licence check below. It
            // keeps the version and date text even when that check replaces AddressLabel with the
            // PIN text.
            ArchiveLabel.Text = AddressLabel.Text;
            ServerLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_status");
            TotalLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_status_text");
            UserLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_pin_code");
            TimeLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_pin_code_text");

            // The condition is true when appstart is "TS", when the first licensesplit entry has
            // more than one character, or when that entry is "2". For example, "1" gives false
            // unless appstart is "TS", while "2" and "12" give true. Because || short-circuits,
            // licensesplit is only indexed when appstart is not "TS". In that case an empty array
            // throws IndexOutOfRangeException.
            if (variablen.appstart == "TS" || variablen.licensesplit[0].Length > 1 || variablen.licensesplit[0] == "2")
            {
                // When the condition holds, the update area shows the PIN caption and text
                // instead. The backup status and PIN captions to its right are blanked.
                AddressLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_pin_code_text");
                PortLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_pin_code");
                ServerLabel.Text = "";
                TotalLabel.Text = "";
                UserLabel.Text = "";
                TimeLabel.Text = "";
            }


            // The two backup descriptions are set after the licence check, so they appear whatever
            // the condition decided.
            AttachmentLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_erstellen_text");
            EncryptLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_wiederherstellen_text");

            // Each OPTIONEN key in this block feeds two labels through labelFitter. MessageLabel
            // pairs with ErrorMessageLabel, InfoLabel with SuccessLabel, ErrorLabel with
            // WarningLabel, DetailLabel with NoticeLabel, SubtitleLabel with BannerLabel, and
            // HintLabel with FooterLabel.
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_sprachwahl_deu"), PasswordHintLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_sprachwahl_eng"), UserNameLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_sprache"), MessageLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_PIN"), InfoLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_update"), ErrorLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_erstellen"), DetailLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_einlesen"), SubtitleLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_timeout"), HintLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_sprache"), ErrorMessageLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_PIN"), SuccessLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_update"), WarningLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_erstellen"), NoticeLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_einlesen"), BannerLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_timeout"), FooterLabel);


            // As with the contact text boxes, these info texts overwrite the box contents on every
            // call.
            KeyTextBox.Text = translator.ReadIniValueUtf8("OPTIONEN", "textBox_timeout_info_text");
            AddressTextBox.Text = translator.ReadIniValueUtf8("OPTIONEN", "textBox_optionen_reorg_info");
            BodyTextBox.Text = translator.ReadIniValueUtf8("OPTIONEN", "textBox_optionen_pin_info_text");

            InactiveTile.Text = translator.ReadIniValueUtf8("OPTIONEN", "metroTile_timeout_start");
            watchdogCheckBox.Text = translator.ReadIniValueUtf8("OPTIONEN", "metroCheckBox_timeout");
            DecryptTile.Text = translator.ReadIniValueUtf8("OPTIONEN", "metroTile_optionen_backup_wiederherstellen_start");
            EncryptTile.Text = translator.ReadIniValueUtf8("OPTIONEN", "metroTile_optionen_backup_erstellen_start");

            MessageDeleteTile.Text = translator.ReadIniValueUtf8("MAINFORM", "mainform_abbruch");
            MessageMoveTile.Text = translator.ReadIniValueUtf8("MAINFORM", "mainform_uebernehmen");
            // SendTile and AttachTile share metroTile_optionen_pin_speichern, so they always carry
            // the same caption.
            SendTile.Text = translator.ReadIniValueUtf8("OPTIONEN", "metroTile_optionen_pin_speichern");
            AttachTile.Text = translator.ReadIniValueUtf8("OPTIONEN", "metroTile_optionen_pin_speichern");

            // The reorganisation captions and the three PIN field captions are plain Text
            // assignments, without labelFitter.
            MessageToLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_reorg_headline");
            MessageDateLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_reorg_HID");
            MessageFromLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_reorg_AUTHCODE");
            MessageTitleLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_backup_reorg_REAUTHCODE");
            OldPinLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_alter_pin");
            NewPinLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label1_optionen_neuer_pin");
            ConfirmPinLabel.Text = translator.ReadIniValueUtf8("OPTIONEN", "label_optionen_neuer_pin_wdh");


            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("HILFE", "label_hilfe_hilfe"), VersionLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("HILFE", "label_hilfe_support"), ConnectionLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("HILFE", "label_hilfe_fernwartung"), CopyrightLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("HILFE", "label_hilfe_hilfe"), HelpLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("HILFE", "label_hilfe_support"), BlinkLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("HILFE", "label_hilfe_fernwartung"), LinkHintLabel);

            ReadyLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_headline1");
            ReceiveLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_fernwartung_text");
            StatusTextLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_hilfe_text");
            SyncCountLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_support_text");
            // These two boxes are filled from variablen.supporter, not from the translator.
            // supporter is split on commas: the first part goes to ImportPathTextBox and the
            // second to ExportPathTextBox. For example, "a,b,c" gives "a" and "b", and "c" is not
            // used. Without a comma, Split returns one element and index 1 throws
            // IndexOutOfRangeException. A null supporter throws NullReferenceException.
            ImportPathTextBox.Text = variablen.supporter.Split(',')[0];
            ExportPathTextBox.Text = variablen.supporter.Split(',')[1];

            // The manual and remote access tile captions come from HILFE like the labels above.
            UploadTile.Text = translator.ReadIniValueUtf8("HILFE", "metroTile_hilfe_handbuch");
            ReceiveTile.Text = translator.ReadIniValueUtf8("HILFE", "metroTile_fernwartung_Fernzugriff1");



            // The INFO keys label_info_info, label_info_sicherheitskennung and label_info_credits
            // each feed two labels through labelFitter.
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("INFO", "label_info_info"), UploadSizeLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("INFO", "label_info_sicherheitskennung"), UploadLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("INFO", "label_info_credits"), UploadPercentLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("INFO", "label_info_info"), StatLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("INFO", "label_info_sicherheitskennung"), ClockLabel);
            labelFitter.setFontSizeForControl(translator.ReadIniValueUtf8("INFO", "label_info_credits"), CountdownLabel);

            UploadNameLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_headline1");
            SyncLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_info_text");
            // This replaces the OPTIONEN value set earlier. It uses the INFO caption and Version
            // rather than Workversion.
            SyncTimeLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_info_version") + variablen.Version;
            // SyncStatusLabel and RegisterLabel both read label_info_info_copyright, so they show
            // identical text.
            SyncStatusLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_info_copyright");
            // shownDate here already holds the reformatted value from the top of the method, or
            // the unchanged value when neither branch ran.
            FileNameLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_info_date") + shownDate;
            SettingsHintLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_sicherheitskennung_text");
            LoginStatusLabel.Text = translator.ReadIniValueUtf8("INFO", "label_credits_text_abs1");
            ForgotPasswordLink.Text = translator.ReadIniValueUtf8("INFO", "linkLabel_info_credits");
            // Like zipma and unzipma, the third credits paragraph is kept only as a string in
            // variablen and is not placed on a control here.
            variablen.creditstext = translator.ReadIniValueUtf8("INFO", "label_credits_text_abs3");
            RegisterLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_info_copyright");

            // labeller is the last assignment, so it is only set to "1" after every earlier step
            // has run without an exception. If a parse, index or split step above throws, it keeps
            // its previous value.
            variablen.labeller = "1";


        }

    }
}
