<?xml version="1.0" encoding="utf-8"?>
<!-- The compilation log of a user (CLogs/CLog) under a Logs root. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes"/>
  <xsl:template match="/ | /*">
    <Logs>
      <xsl:copy-of select="//CLogs"/>
    </Logs>
  </xsl:template>
</xsl:stylesheet>
