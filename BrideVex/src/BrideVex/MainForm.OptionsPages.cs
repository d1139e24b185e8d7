/*
 * Six handlers each bring one options section into view, and one handler clears shared indicators
 * when the options are hidden. Every section handler runs the same sequence: start BlinkTimer,
 * show a fixed group of labels, then hide some of them again according to the static fields
 * USBDEVINFO.variablen.appstart and licensesplit. It then sets KeyLabel to a heading read from the
 * OPTIONEN section of translator, gives one of six header labels the highlight colour and the
 * other five the base colour, and animates one of seven panels open while the other six collapse.
 * Because the show steps run before the hide checks, a hide always wins. OptionsHidden stops the
 * timer and hides the six labels the handlers first show.
 */
namespace BrideVex
{
    using App.Helpers;
    using MetroFramework.Animation;
    using MetroFramework.Forms;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class MainForm : MetroForm
    {
        /// <summary>
        /// Handles the display of section 1: heading key optionen_headline1, highlight on
        /// ValueLabel, ContactPanel expanded. Sections 2 to 6 repeat this body with a different
        /// heading key, highlighted label and expanded panel, so a change to the shared steps has
        /// to be made in all six handlers to keep them consistent.
        /// </summary>
        private void OptionsPage1Shown(object sender, EventArgs e)
        {
            // BlinkTimer is switched on every time a section appears, and OptionsHidden is where
            // this file switches it off again.
            this.BlinkTimer.Enabled = true;
            this.ErrorMessageLabel.Visible = true;
            this.SuccessLabel.Visible = true;
            this.WarningLabel.Visible = true;
            this.NoticeLabel.Visible = true;
            this.BannerLabel.Visible = true;
            this.FooterLabel.Visible = true;
            // appstart is compared by exact, case-sensitive string equality, and a null appstart
            // simply fails the test without throwing. In this mode nine labels are hidden. They
            // include DescriptionLabel and StateLabel, which are the highlight labels for sections
            // 4 and 5, and FooterLabel and ErrorLabel, which the license check below leaves alone.
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                this.DescriptionLabel.Visible = false;
                this.StateLabel.Visible = false;
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.FooterLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
                this.ErrorLabel.Visible = false;
            }
            // Reads the first element of licensesplit. An empty array throws
            // IndexOutOfRangeException, and a null array or null first element throws
            // NullReferenceException, stopping the handler before the heading and panels are
            // updated. The test is true for a first element of two or more characters: "AB" hides
            // these five labels, while "A" keeps them. Both checks only set Visible to false, so
            // when both apply their order does not matter.
            if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
            }
            // The heading text comes from key optionen_headline1 in section OPTIONEN. Keys 1 to 6
            // pair with the six section handlers in order.
            this.KeyLabel.Text = this.translator.ReadIniValueUtf8("OPTIONEN", "optionen_headline1");
            // Exactly one of the six header labels gets the highlight colour (0x17, 0x87, 0xc0).
            // The other five are set to the base colour (190, 0xde, 0xec), which clears any
            // highlight left by a previously shown section. Colours are assigned even to labels
            // the TS branch has just hidden.
            this.ValueLabel.BackColor = Color.FromArgb(0x17, 0x87, 0xc0);
            this.ItemLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ProgressLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.DescriptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.StateLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.CaptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            // Seven separate ExpandAnimation instances are created, one per panel, and all are
            // started back to back in the same call, each with its own panel and target size but
            // the same linear transition and the same last argument.
            ExpandAnimation animation = new ExpandAnimation();
            ExpandAnimation animation2 = new ExpandAnimation();
            ExpandAnimation animation3 = new ExpandAnimation();
            ExpandAnimation animation4 = new ExpandAnimation();
            ExpandAnimation animation5 = new ExpandAnimation();
            ExpandAnimation animation6 = new ExpandAnimation();
            ExpandAnimation animation7 = new ExpandAnimation();
            // All seven targets share width 480 and differ only in height: 350 for the panel being
            // opened and 0 for those being closed. For section 1, ContactPanel targets 480×350 and
            // the other six target 480×0.
            Size finalSize = new Size(480, 350);
            Size size2 = new Size(480, 0);
            animation.Start(this.ContactPanel, finalSize, TransitionType.Linear, 30);
            // ToolbarPanel is collapsed by every one of the six section handlers and opened by
            // none of them.
            animation2.Start(this.ToolbarPanel, size2, TransitionType.Linear, 30);
            animation3.Start(this.GroupPanel, size2, TransitionType.Linear, 30);
            animation4.Start(this.ArchivePanel, size2, TransitionType.Linear, 30);
            animation5.Start(this.AttachmentPanel, size2, TransitionType.Linear, 30);
            animation6.Start(this.EncryptPanel, size2, TransitionType.Linear, 30);
            animation7.Start(this.DecryptPanel, size2, TransitionType.Linear, 30);
        }

        /// <summary>
        /// Section 2 follows section 1's steps with heading optionen_headline2, ItemLabel
        /// highlighted and GroupPanel expanded. It also prepares keyboard entry for the three PIN
        /// text boxes.
        /// </summary>
        private void OptionsPage2Shown(object sender, EventArgs e)
        {
            this.BlinkTimer.Enabled = true;
            this.ErrorMessageLabel.Visible = true;
            this.SuccessLabel.Visible = true;
            this.WarningLabel.Visible = true;
            this.NoticeLabel.Visible = true;
            this.BannerLabel.Visible = true;
            this.FooterLabel.Visible = true;
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                this.DescriptionLabel.Visible = false;
                this.StateLabel.Visible = false;
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.FooterLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
                this.ErrorLabel.Visible = false;
            }
            if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
            }
            // The form itself is passed to DisableTabStop, so whatever that call changes applies
            // across the form before the PIN boxes are adjusted. The call sits after the
            // visibility checks and before the heading is set.
            TabOff tabOff = new TabOff();
            tabOff.DisableTabStop(this);
            // These lines come after DisableTabStop, so the three PIN boxes end with TabStop set
            // whatever that call changed.
            this.OldPinTextBox.TabStop = true;
            this.NewPinTextBox.TabStop = true;
            this.ConfirmPinTextBox.TabStop = true;
            // Focus followed by Select places the caret in OldPinTextBox so the old PIN can be
            // typed without a click. This happens before the heading changes and the panel
            // animations start.
            this.OldPinTextBox.Focus();
            this.OldPinTextBox.Select();
            this.KeyLabel.Text = this.translator.ReadIniValueUtf8("OPTIONEN", "optionen_headline2");
            this.ValueLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ItemLabel.BackColor = Color.FromArgb(0x17, 0x87, 0xc0);
            this.ProgressLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.DescriptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.StateLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.CaptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            ExpandAnimation animation = new ExpandAnimation();
            ExpandAnimation animation2 = new ExpandAnimation();
            ExpandAnimation animation3 = new ExpandAnimation();
            ExpandAnimation animation4 = new ExpandAnimation();
            ExpandAnimation animation5 = new ExpandAnimation();
            ExpandAnimation animation6 = new ExpandAnimation();
            ExpandAnimation animation7 = new ExpandAnimation();
            Size finalSize = new Size(480, 350);
            Size size2 = new Size(480, 0);
            // GroupPanel is the panel opened for section 2. ContactPanel, which section 1 opens,
            // is among those collapsed here.
            animation.Start(this.GroupPanel, finalSize, TransitionType.Linear, 30);
            animation2.Start(this.ToolbarPanel, size2, TransitionType.Linear, 30);
            animation3.Start(this.ContactPanel, size2, TransitionType.Linear, 30);
            animation4.Start(this.ArchivePanel, size2, TransitionType.Linear, 30);
            animation5.Start(this.AttachmentPanel, size2, TransitionType.Linear, 30);
            animation6.Start(this.EncryptPanel, size2, TransitionType.Linear, 30);
            animation7.Start(this.DecryptPanel, size2, TransitionType.Linear, 30);
        }

        /// <summary>
        /// Section 3: heading optionen_headline3, ProgressLabel highlighted, ArchivePanel expanded.
        /// Unlike sections 2 and 6, it makes no DisableTabStop call and sets no focus.
        /// </summary>
        private void OptionsPage3Shown(object sender, EventArgs e)
        {
            this.BlinkTimer.Enabled = true;
            this.ErrorMessageLabel.Visible = true;
            this.SuccessLabel.Visible = true;
            this.WarningLabel.Visible = true;
            this.NoticeLabel.Visible = true;
            this.BannerLabel.Visible = true;
            this.FooterLabel.Visible = true;
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                this.DescriptionLabel.Visible = false;
                this.StateLabel.Visible = false;
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.FooterLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
                this.ErrorLabel.Visible = false;
            }
            if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
            }
            this.KeyLabel.Text = this.translator.ReadIniValueUtf8("OPTIONEN", "optionen_headline3");
            this.ValueLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ItemLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ProgressLabel.BackColor = Color.FromArgb(0x17, 0x87, 0xc0);
            this.DescriptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.StateLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.CaptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            ExpandAnimation animation = new ExpandAnimation();
            ExpandAnimation animation2 = new ExpandAnimation();
            ExpandAnimation animation3 = new ExpandAnimation();
            ExpandAnimation animation4 = new ExpandAnimation();
            ExpandAnimation animation5 = new ExpandAnimation();
            ExpandAnimation animation6 = new ExpandAnimation();
            ExpandAnimation animation7 = new ExpandAnimation();
            Size finalSize = new Size(480, 350);
            Size size2 = new Size(480, 0);
            // ArchivePanel grows towards 480×350, while GroupPanel and ContactPanel, opened by
            // sections 2 and 1, shrink to height 0.
            animation.Start(this.ArchivePanel, finalSize, TransitionType.Linear, 30);
            animation2.Start(this.ToolbarPanel, size2, TransitionType.Linear, 30);
            animation3.Start(this.ContactPanel, size2, TransitionType.Linear, 30);
            animation4.Start(this.GroupPanel, size2, TransitionType.Linear, 30);
            animation5.Start(this.AttachmentPanel, size2, TransitionType.Linear, 30);
            animation6.Start(this.EncryptPanel, size2, TransitionType.Linear, 30);
            animation7.Start(this.DecryptPanel, size2, TransitionType.Linear, 30);
        }

        /// <summary>
        /// Section 4: heading optionen_headline4, DescriptionLabel highlighted, AttachmentPanel
        /// expanded. When appstart is "TS", DescriptionLabel has already been hidden, so the
        /// highlight colour set below goes to a label that is not shown.
        /// </summary>
        private void OptionsPage4Shown(object sender, EventArgs e)
        {
            this.BlinkTimer.Enabled = true;
            this.ErrorMessageLabel.Visible = true;
            this.SuccessLabel.Visible = true;
            this.WarningLabel.Visible = true;
            this.NoticeLabel.Visible = true;
            this.BannerLabel.Visible = true;
            this.FooterLabel.Visible = true;
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                this.DescriptionLabel.Visible = false;
                this.StateLabel.Visible = false;
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.FooterLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
                this.ErrorLabel.Visible = false;
            }
            if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
            }
            this.KeyLabel.Text = this.translator.ReadIniValueUtf8("OPTIONEN", "optionen_headline4");
            this.ValueLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ItemLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ProgressLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.DescriptionLabel.BackColor = Color.FromArgb(0x17, 0x87, 0xc0);
            this.StateLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.CaptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            ExpandAnimation animation = new ExpandAnimation();
            ExpandAnimation animation2 = new ExpandAnimation();
            ExpandAnimation animation3 = new ExpandAnimation();
            ExpandAnimation animation4 = new ExpandAnimation();
            ExpandAnimation animation5 = new ExpandAnimation();
            ExpandAnimation animation6 = new ExpandAnimation();
            ExpandAnimation animation7 = new ExpandAnimation();
            Size finalSize = new Size(480, 350);
            Size size2 = new Size(480, 0);
            // AttachmentPanel is the one panel given height 350 here. The other six, including
            // ArchivePanel from section 3, target height 0.
            animation.Start(this.AttachmentPanel, finalSize, TransitionType.Linear, 30);
            animation2.Start(this.ToolbarPanel, size2, TransitionType.Linear, 30);
            animation3.Start(this.ContactPanel, size2, TransitionType.Linear, 30);
            animation4.Start(this.GroupPanel, size2, TransitionType.Linear, 30);
            animation5.Start(this.ArchivePanel, size2, TransitionType.Linear, 30);
            animation6.Start(this.EncryptPanel, size2, TransitionType.Linear, 30);
            animation7.Start(this.DecryptPanel, size2, TransitionType.Linear, 30);
        }

        /// <summary>
        /// Section 5: heading optionen_headline5, StateLabel highlighted, EncryptPanel expanded. As
        /// in section 4, its highlight label is one of those the TS branch hides.
        /// </summary>
        private void OptionsPage5Shown(object sender, EventArgs e)
        {
            this.BlinkTimer.Enabled = true;
            this.ErrorMessageLabel.Visible = true;
            this.SuccessLabel.Visible = true;
            this.WarningLabel.Visible = true;
            this.NoticeLabel.Visible = true;
            this.BannerLabel.Visible = true;
            this.FooterLabel.Visible = true;
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                this.DescriptionLabel.Visible = false;
                this.StateLabel.Visible = false;
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.FooterLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
                this.ErrorLabel.Visible = false;
            }
            if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
            }
            this.KeyLabel.Text = this.translator.ReadIniValueUtf8("OPTIONEN", "optionen_headline5");
            this.ValueLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ItemLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ProgressLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.DescriptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.StateLabel.BackColor = Color.FromArgb(0x17, 0x87, 0xc0);
            this.CaptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            ExpandAnimation animation = new ExpandAnimation();
            ExpandAnimation animation2 = new ExpandAnimation();
            ExpandAnimation animation3 = new ExpandAnimation();
            ExpandAnimation animation4 = new ExpandAnimation();
            ExpandAnimation animation5 = new ExpandAnimation();
            ExpandAnimation animation6 = new ExpandAnimation();
            ExpandAnimation animation7 = new ExpandAnimation();
            Size finalSize = new Size(480, 350);
            Size size2 = new Size(480, 0);
            // EncryptPanel opens to 480×350, and AttachmentPanel from section 4 is collapsed along
            // with the rest.
            animation.Start(this.EncryptPanel, finalSize, TransitionType.Linear, 30);
            animation2.Start(this.ToolbarPanel, size2, TransitionType.Linear, 30);
            animation3.Start(this.ContactPanel, size2, TransitionType.Linear, 30);
            animation4.Start(this.GroupPanel, size2, TransitionType.Linear, 30);
            animation5.Start(this.ArchivePanel, size2, TransitionType.Linear, 30);
            animation6.Start(this.AttachmentPanel, size2, TransitionType.Linear, 30);
            animation7.Start(this.DecryptPanel, size2, TransitionType.Linear, 30);
        }

        /// <summary>
        /// Shows section 6 with heading optionen_headline6, highlights CaptionLabel and expands
        /// DecryptPanel. It also calls DisableTabStop but, unlike section 2, turns TabStop back on
        /// for no field.
        /// </summary>
        private void OptionsPage6Shown(object sender, EventArgs e)
        {
            this.BlinkTimer.Enabled = true;
            this.ErrorMessageLabel.Visible = true;
            this.SuccessLabel.Visible = true;
            this.WarningLabel.Visible = true;
            this.NoticeLabel.Visible = true;
            this.BannerLabel.Visible = true;
            this.FooterLabel.Visible = true;
            // PWDREAD is compared with the empty string by value, so a null PWDREAD also counts as
            // different and shows InactiveTile. This file never sets InactiveTile back to false,
            // not even in OptionsHidden.
            if (USBDEVINFO.variablen.PWDREAD != "")
            {
                this.InactiveTile.Visible = true;
            }
            // The TS branch comes after the InactiveTile check and does not touch InactiveTile, so
            // the tile's visibility depends only on PWDREAD.
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                this.DescriptionLabel.Visible = false;
                this.StateLabel.Visible = false;
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.FooterLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
                this.ErrorLabel.Visible = false;
            }
            if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                this.WarningLabel.Visible = false;
                this.NoticeLabel.Visible = false;
                this.BannerLabel.Visible = false;
                this.SubtitleLabel.Visible = false;
                this.DetailLabel.Visible = false;
            }
            // This is the same form-wide DisableTabStop call as in section 2, but no control gets
            // TabStop or focus restored afterwards.
            TabOff tabOff = new TabOff();
            tabOff.DisableTabStop(this);
            this.KeyLabel.Text = this.translator.ReadIniValueUtf8("OPTIONEN", "optionen_headline6");
            this.ValueLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ItemLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.ProgressLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.DescriptionLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.StateLabel.BackColor = Color.FromArgb(190, 0xde, 0xec);
            this.CaptionLabel.BackColor = Color.FromArgb(0x17, 0x87, 0xc0);
            ExpandAnimation animation = new ExpandAnimation();
            ExpandAnimation animation2 = new ExpandAnimation();
            ExpandAnimation animation3 = new ExpandAnimation();
            ExpandAnimation animation4 = new ExpandAnimation();
            ExpandAnimation animation5 = new ExpandAnimation();
            ExpandAnimation animation6 = new ExpandAnimation();
            ExpandAnimation animation7 = new ExpandAnimation();
            Size finalSize = new Size(480, 350);
            Size size2 = new Size(480, 0);
            // DecryptPanel opens to 480×350. EncryptPanel, opened by section 5, is the last of the
            // six panels closed here.
            animation.Start(this.DecryptPanel, finalSize, TransitionType.Linear, 30);
            animation2.Start(this.ToolbarPanel, size2, TransitionType.Linear, 30);
            animation3.Start(this.ContactPanel, size2, TransitionType.Linear, 30);
            animation4.Start(this.GroupPanel, size2, TransitionType.Linear, 30);
            animation5.Start(this.ArchivePanel, size2, TransitionType.Linear, 30);
            animation6.Start(this.AttachmentPanel, size2, TransitionType.Linear, 30);
            animation7.Start(this.EncryptPanel, size2, TransitionType.Linear, 30);
        }

        /// <summary>
        /// Undoes only the first block that each section handler runs: the timer and the six labels
        /// set visible there. Labels hidden only by the TS or license checks (DescriptionLabel,
        /// StateLabel, SubtitleLabel, DetailLabel and ErrorLabel) are not set back to visible here,
        /// nor is InactiveTile changed. No animation runs, so the last opened panel keeps its size.
        /// </summary>
        private void OptionsHidden(object sender, EventArgs e)
        {
            // Disabling BlinkTimer here pairs with each section handler enabling it at the start
            // of its body.
            this.BlinkTimer.Enabled = false;
            // ErrorMessageLabel and SuccessLabel are hidden here, yet the section handlers never
            // hide them, so while a section is shown they stay visible whatever appstart or
            // licensesplit hold.
            this.ErrorMessageLabel.Visible = false;
            this.SuccessLabel.Visible = false;
            this.WarningLabel.Visible = false;
            this.NoticeLabel.Visible = false;
            this.BannerLabel.Visible = false;
            this.FooterLabel.Visible = false;
        }
    }
}
