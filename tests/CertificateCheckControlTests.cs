/*
 * Hosts a CertificateCheckControl on a shown form and checks how its settings group shapes the
 * chain policy that VerifyChain uses, while Verify keeps the default policy. xUnit creates a new
 * instance for each test, so the constructor and Dispose give every test a fresh form and control
 * with default settings. Parts are reached by their designer names, certificates are read from a
 * data folder relative to the working directory, and ChainStatus is read after each VerifyChain
 * call.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Xunit;

namespace Styx.Controls.CertificateCheck.Tests
{
    /// <summary>
    /// Элемент управления на форме, как его размещает программа-хозяин
    /// </summary>
    public class CertificateCheckControlTests :IDisposable
    {
        private readonly Form _form = new Form();
        private readonly CertificateCheckControl _control = new CertificateCheckControl();

        public CertificateCheckControlTests()
        {
            _form.Controls.Add(_control);
            // Showing the form loads the control, which fills the combo boxes and sets the flag
            // states that the tests check.
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private T Part<T>(string name) where T :Control
        {
            // Searching with true reaches controls nested inside group boxes; Single throws if the
            // name is missing or appears twice.
            return (T)_control.Controls.Find(name, true).Single();
        }

        private CheckBox[] TwelveFlags()
        {
            // Leaves out the two master boxes, so only the individual flags remain; the load test
            // expects twelve of them.
            return Part<GroupBox>("groupBox3").Controls.OfType<CheckBox>()
                .Where(c => c.Name != "chkNoFlag" && c.Name != "chkAllFlags").ToArray();
        }

        private static X509Certificate2 Data(string name)
        {
            return new X509Certificate2(Path.Combine("data", name));
        }

        /// <summary>
        /// Проверка с политикой, как её вызывает хозяин: сертификат передаётся через Certificate
        /// </summary>
        private bool VerifyChain(string name)
        {
            // Goes through the Certificate property as a host would, rather than passing the
            // certificate straight in.
            _control.Certificate = Data(name);
            return _control.VerifyChain(_control.Certificate);
        }

        [Fact]
        public void LoadShowsSettingsWithDefaults()
        {
            Assert.Equal("Параметры проверки", Part<GroupBox>("groupBox3").Text);
            Assert.Equal("Вся цепочка сертификатов, за исключением корневого", Part<ComboBox>("cbRevocationFlag").Text);
            Assert.Equal("Проверка выполняется с помощью CRL с подключением к сети", Part<ComboBox>("cbRevocationMode").Text);
            Assert.True(Part<CheckBox>("chkNoFlag").Checked);
            Assert.False(Part<CheckBox>("chkAllFlags").Enabled);
            Assert.Equal(12, TwelveFlags().Length);
            Assert.All(TwelveFlags(), c => Assert.False(c.Enabled));

            // подсказка, прочитанная из ресурсов элемента управления
            ToolTip toolTip = (ToolTip)typeof(CertificateCheckControl)
                .GetField("toolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_control);
            // Only the opening of the tip is compared, because the full text comes from the
            // control's resources.
            Assert.StartsWith("При проверке сертификата не учитывать, что срок действия",
                toolTip.GetToolTip(Part<CheckBox>("chkIgnoreNotTimeNested")));
        }

        [Fact]
        public void RevocationModeSetsPolicy()
        {
            // издатель сертификата не найден нигде: отзыв проверить нельзя
            Assert.False(VerifyChain("leaf.cer"));
            // With default settings the leaf's issuer cannot be found, so the statuses are
            // PartialChain plus both revocation statuses, in this order.
            Assert.Equal(new[] { "PartialChain", "RevocationStatusUnknown", "OfflineRevocation" }, _control.ChainStatus);

            // With the first revocation mode selected, both revocation statuses disappear and only
            // PartialChain remains.
            Part<ComboBox>("cbRevocationMode").SelectedIndex = 0;
            // второй элемент управления на другой форме не меняет политику первого
            using (Form other = new Form())
            {
                // Loading a second control must not reset the mode already chosen on the first
                // one.
                other.Controls.Add(new CertificateCheckControl());
                other.Show();
            }
            Assert.False(VerifyChain("leaf.cer"));
            Assert.Equal(new[] { "PartialChain" }, _control.ChainStatus);
        }

        [Fact]
        public void RevocationFlagSetsPolicy()
        {
            // корень в доверенных пользователя, промежуточный ЦС отозван списком CRL корня
            X509Certificate2 root = Data("root.cer");
            X509Certificate2 inter = Data("inter.cer");
            // Per-user stores are opened ReadWrite so the test can add and later remove its own
            // root and intermediate.
            X509Store trust = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
            X509Store ca = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            trust.Open(OpenFlags.ReadWrite);
            ca.Open(OpenFlags.ReadWrite);
            // The chain builder is expected to read CRLs for this root from this per-user
            // directory.
            string crl = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "certs", "CA", "root.crl");
            try
            {
                trust.Add(root);
                ca.Add(inter);
                // Overwrite is true, so a file left behind by an earlier run does not make the
                // copy throw.
                File.Copy(Path.Combine("data", "root.crl"), crl, true);

                // The default flag covers the intermediate, which the root's CRL revokes, so
                // Revoked is reported.
                Assert.False(VerifyChain("leaf.cer"));
                Assert.Contains("Revoked", _control.ChainStatus);

                // With the first flag option selected the intermediate is no longer checked; the
                // second option brings Revoked back.
                Part<ComboBox>("cbRevocationFlag").SelectedIndex = 0;
                VerifyChain("leaf.cer");
                Assert.DoesNotContain("Revoked", _control.ChainStatus);

                Part<ComboBox>("cbRevocationFlag").SelectedIndex = 1;
                VerifyChain("leaf.cer");
                Assert.Contains("Revoked", _control.ChainStatus);
            }
            finally
            {
                // The cleanup runs even when an assertion fails, so the user's stores and CRL
                // directory are restored.
                File.Delete(crl);
                ca.Remove(inter);
                trust.Remove(root);
                ca.Close();
                trust.Close();
            }
        }

        [Fact]
        public void CheckedFlagsAreAddedToPolicy()
        {
            // Unchecking "no flags" enables the individual flags; allowing an unknown authority
            // lets the self-signed root pass, although UntrustedRoot is still listed.
            Part<CheckBox>("chkNoFlag").Checked = false;
            Part<CheckBox>("chkAllowUnknownCertificateAuthority").Checked = true;
            Assert.True(VerifyChain("root.cer"));
            Assert.Equal(new[] { "UntrustedRoot" }, _control.ChainStatus);

            // флаги складываются: истёкший срок учитывается, пока его флаг не отмечен
            Assert.False(VerifyChain("expired.cer"));
            Part<CheckBox>("chkIgnoreNotTimeValid").Checked = true;
            Assert.True(VerifyChain("expired.cer"));

            // снятая галочка убирает флаг из политики
            Part<CheckBox>("chkIgnoreNotTimeValid").Checked = false;
            Assert.False(VerifyChain("expired.cer"));
            // The flag is checked again so that the next step shows "no flags" clearing it.
            Part<CheckBox>("chkIgnoreNotTimeValid").Checked = true;

            // "Нет флагов" сбрасывает политику
            Part<CheckBox>("chkNoFlag").Checked = true;
            Assert.False(VerifyChain("expired.cer"));

            Part<CheckBox>("chkNoFlag").Checked = false;
            // All flags let the expired certificate pass, yet both of its statuses are still
            // reported.
            Part<CheckBox>("chkAllFlags").Checked = true;
            Assert.True(VerifyChain("expired.cer"));
            Assert.Equal(new[] { "UntrustedRoot", "NotTimeValid" }, _control.ChainStatus);

            Part<CheckBox>("chkAllFlags").Checked = false;
            // Unchecking all flags leaves no flag set, because checking it had cleared the
            // individual ones.
            Assert.False(VerifyChain("expired.cer"));
        }

        [Fact]
        public void NoFlagAndAllFlagsDisableAndClearTheOthers()
        {
            CheckBox noFlag = Part<CheckBox>("chkNoFlag");
            CheckBox allFlags = Part<CheckBox>("chkAllFlags");

            // Each master box, when checked, disables the other master box and clears and disables
            // all twelve flags; when unchecked, it enables them again.
            noFlag.Checked = false;
            Assert.True(allFlags.Enabled);
            Assert.All(TwelveFlags(), c => Assert.True(c.Enabled));

            Part<CheckBox>("chkIgnoreInvalidName").Checked = true;
            allFlags.Checked = true;
            Assert.False(noFlag.Enabled);
            Assert.All(TwelveFlags(), c => Assert.False(c.Enabled || c.Checked));

            allFlags.Checked = false;
            Assert.True(noFlag.Enabled);
            Part<CheckBox>("chkIgnoreInvalidName").Checked = true;
            noFlag.Checked = true;
            Assert.False(allFlags.Enabled);
            Assert.All(TwelveFlags(), c => Assert.False(c.Enabled || c.Checked));
        }

        [Fact]
        public void VerifyUsesDefaultPolicy()
        {
            // Verify ignores the control's settings: a trusted root from the system directory
            // passes and the expired certificate fails.
            Assert.True(_control.Verify(new X509Certificate2("/etc/ssl/certs/ISRG_Root_X1.pem")));
            Assert.False(_control.Verify(Data("expired.cer")));
        }

        [Fact]
        public void VerifyChainListsStatuses()
        {
            Assert.False(VerifyChain("expired.cer"));
            // Statuses are listed in chain order even when verification fails.
            Assert.Equal(new[] { "UntrustedRoot", "NotTimeValid" }, _control.ChainStatus);
        }
    }
}
