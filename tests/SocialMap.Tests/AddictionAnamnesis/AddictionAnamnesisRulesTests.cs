/*
 * Checks two age controls and their controllers: an age read from their XML value is clamped to
 * the range 0 to 120, and an age that is not a number becomes 0. A checked value that does not
 * parse as XML is reset to an unchecked value with no age. Values go in through sm_value or a
 * controller constructor. They are read back through sm_age, sm_checked, sm_text and the XML
 * getters.
 */
using SocialMap.AddictionAnamnesis.Controls.MainControls;
using SocialMap.AddictionAnamnesis.Models;
using Xunit;

namespace SocialMap.Tests.AddictionAnamnesis
{
    /// <summary>
    /// The rules the addiction fields rest on: the age range of the age fields and the XML forms of
    /// their values.
    /// </summary>
    public class AddictionAnamnesisRulesTests
    {
        [Fact]
        public void AnAgeFieldKeepsItsAgeWithin0And120()
        {
            using (SM_AgeTextBox age = new SM_AgeTextBox())
            {
                // 150 lies above the range, so the control keeps 120; the text Bier is only the
                // value's inner text.
                age.sm_value = "<agetextbox><value age=\"150\">Bier</value></agetextbox>";
                Assert.Equal(120, age.sm_age);
                // A controller built from the value the control now holds also reads 120, so the
                // clamped age is what gets written back.
                Assert.Equal(120, new SM_ControllerAgeTextBox(age.sm_value).sm_age);
            }
            using (SM_CheckedAgeBox checkedAge = new SM_CheckedAgeBox())
            {
                // -3 lies below the range and becomes 0, while the checked attribute is still read
                // as true.
                checkedAge.sm_value = "<value checked=\"True\">-3</value>";
                Assert.Equal(0, checkedAge.sm_age);
                Assert.True(checkedAge.sm_checked);
            }
        }

        [Fact]
        public void AgeValuesAreReadInBothFormsAndUnreadableAgesCountAsNone()
        {
            // the value as written, and an older value with the age on the root
            Assert.Equal(12, new SM_ControllerAgeTextBox("<agetextbox><value age=\"12\">x</value></agetextbox>").sm_age);
            // Without the agetextbox root the value element is read directly, and its inner text
            // becomes sm_text.
            SM_ControllerAgeTextBox bare = new SM_ControllerAgeTextBox("<value age=\"13\">Wein</value>");
            Assert.Equal(13, bare.sm_age);
            Assert.Equal("Wein", bare.sm_text);
            // A non-numeric age attribute gives 0 rather than an error.
            Assert.Equal(0, new SM_ControllerAgeTextBox("<agetextbox><value age=\"zwölf\">x</value></agetextbox>").sm_age);

            // The checked attribute yes is not read as true, so the box stays unchecked, and the
            // non-numeric inner text gives age 0.
            SM_ControllerCheckAgeBox checkedAge = new SM_ControllerCheckAgeBox("<value checked=\"yes\">abc</value>");
            Assert.False(checkedAge.sm_checked);
            Assert.Equal(0, checkedAge.sm_age);
            // The written XML carries both defaults: False for checked and 0 as the age.
            Assert.Equal("<value checked=\"False\">0</value>", checkedAge.sm_getXmlText());
        }

        [Fact]
        public void ACheckedAgeValueThatIsNotWellFormedLoadsAsUncheckedWithoutAge()
        {
            using (SM_CheckedAgeBox checkedAge = new SM_CheckedAgeBox())
            {
                // The value element is never closed, so the XML cannot be parsed.
                checkedAge.sm_value = "<value checked=\"True\">16";
                Assert.False(checkedAge.sm_checked);
                Assert.Equal(0, checkedAge.sm_age);
                // The control rewrites its own value to the unchecked, age-0 form instead of
                // keeping the broken text.
                Assert.Equal("<value checked=\"False\">0</value>", checkedAge.sm_value);
            }
        }
    }
}
