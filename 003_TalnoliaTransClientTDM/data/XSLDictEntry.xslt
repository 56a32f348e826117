<?xml version="1.0" encoding="utf-8"?>
<!-- The maps of one source language (Mapping/Map/TargetMap), sorted by term, one page of recordsPerPage
     (0 = all) from the 0-based pageNumber: a Map a row, SourceId = its Source, TargetId = each Target followed by "|". -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" omit-xml-declaration="yes"/>
  <xsl:param name="recordsPerPage" select="0"/>
  <xsl:param name="pageNumber" select="0"/>
  <xsl:template match="/ | /*">
    <Maps>
      <xsl:for-each select="//Map">
        <xsl:sort select="@SortColumnVal"/>
        <xsl:if test="$recordsPerPage = 0 or floor((position() - 1) div $recordsPerPage) = $pageNumber">
          <Map SourceId="{@Source}">
            <xsl:attribute name="TargetId">
              <xsl:for-each select="TargetMap"><xsl:value-of select="concat(@Target, '|')"/></xsl:for-each>
            </xsl:attribute>
          </Map>
        </xsl:if>
      </xsl:for-each>
    </Maps>
  </xsl:template>
</xsl:stylesheet>
