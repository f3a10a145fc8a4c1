<?xml version="1.0" encoding="utf-8"?>
<!-- Turns InitData.xml into the product list the order boxes read (clsFuturecomymChk.fbmcobkind):
     one flat fbmcob row per product, without its months. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="yes"/>
  <xsl:template match="/">
    <NewDataSet>
      <xsl:for-each select="//fbmcob">
        <fbmcob>
          <xsl:copy-of select="*[not(self::fbmcom)]"/>
        </fbmcob>
      </xsl:for-each>
    </NewDataSet>
  </xsl:template>
</xsl:stylesheet>
