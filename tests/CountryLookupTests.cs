/*
 * Pins the country lookups reached through MaxMindUtil's static and extension methods.
 * GetCountryId matches tags exactly and gives -1 for lowercase, three-letter or empty input.
 * getCountryIdByTag also accepts lowercase.
 */
using Xunit;

namespace stGeo.Tests
{
	public class CountryLookupTests
	{
		[Fact]
		public void ByTag()
		{
			Assert.Equal(225, MaxMindUtil.GetCountryId("US"));
			Assert.Equal(-1, MaxMindUtil.GetCountryId("us"));
			Assert.Equal(-1, MaxMindUtil.GetCountryId("USA"));
			Assert.Equal(-1, MaxMindUtil.GetCountryId(""));
			Assert.Equal(225, "us".getCountryIdByTag());
			Assert.Equal(0, "XX".getCountryIdByTag());
			Assert.Equal(246, "O1".getCountryIdByTag());
			// The quoted variant accepts a tag in double quotes, as the country CSV fields are
			// written, and in lower case.
			Assert.Equal(31, "\"br\"".getCountryIdByTagQuoted());
		}
		
		[Fact]
		public void ById()
		{
			Assert.Equal("United Kingdom", 77.getCountryName());
			// An unmatched id such as 999 falls back to "N/A" for its name and "--" for its tag.
			Assert.Equal("N/A", 999.getCountryName());
			Assert.Equal("US", 225.getCountryTagById());
			Assert.Equal("--", 999.getCountryTagById());
		}
		
		[Fact]
		public void ByName()
		{
			Assert.Equal(85, "Guinea".getCountryIdByName());
			Assert.Equal(0, "Atlantis".getCountryIdByName());
			Assert.Equal("Guinea", "Guinea".getCountryName());
			// getCountryName on a string accepts either a full name or a tag, so "de" resolves to
			// Germany.
			Assert.Equal("Germany", "de".getCountryName());
			Assert.Equal("N/A", "Atlantis".getCountryName());
		}
		
		[Fact]
		public void NativeName()
		{
			Assert.Equal("Deutsch", MaxMindUtil.GetCountryNativeName("DE"));
			Assert.Equal(string.Empty, MaxMindUtil.GetCountryNativeName(""));
			// An empty string means there is no native name, both for empty input and for a known
			// tag that lacks one.
			Assert.Equal(string.Empty, MaxMindUtil.GetCountryNativeName("US"));
		}
	}
}
