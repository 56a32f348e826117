<?xml version="1.0" encoding="utf-8"?>
<!-- The do-not-translate entries (DNTEntries/Entry) as rows DNT with the columns DNT_Entry, DNT_POS, DNT_Id in that order. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes"/>
  <xsl:template match="/ | /*">
    <DNTEntries>
      <DictionaryEntries>
        <xsl:for-each select="//Entry">
          <DNT DNT_Entry="{Base}" DNT_POS="{@POS}" DNT_Id="{@ID}"/>
        </xsl:for-each>
      </DictionaryEntries>
    </DNTEntries>
  </xsl:template>
</xsl:stylesheet>
