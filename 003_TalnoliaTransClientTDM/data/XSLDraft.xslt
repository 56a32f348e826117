<?xml version="1.0" encoding="utf-8"?>
<!-- The drafts (DictionaryEntries/Draft), one page of recordsPerPage (0 = all) from the 0-based pageNumber, as rows
     Draft with the columns D_Entry, D_DateTime, D_SourceApp, D_Id, D_SourceDoc in that order (the views read the id
     as column 3). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes"/>
  <xsl:param name="recordsPerPage" select="0"/>
  <xsl:param name="pageNumber" select="0"/>
  <xsl:template match="/ | /*">
    <Drafts>
      <DictionaryEntries>
        <xsl:for-each select="//Draft">
          <xsl:if test="$recordsPerPage = 0 or floor((position() - 1) div $recordsPerPage) = $pageNumber">
            <Draft D_Entry="{@D_Entry}" D_DateTime="{@D_Datetime}" D_SourceApp="{@D_SourceApp}" D_Id="{@D_Id}" D_SourceDoc="{@D_SourceDoc}"/>
          </xsl:if>
        </xsl:for-each>
      </DictionaryEntries>
    </Drafts>
  </xsl:template>
</xsl:stylesheet>
